/*
 * Drives one row of a recycling scroll list of illustration entries, plus the small tiles under
 * that row. When a cell is bound, IllustrationItem reads the required level from the entry's
 * condition string and checks whether an upgrade is available. It then reuses or creates one
 * IllustrationSubItem per id listed in the condition, and switches the row between its locked,
 * upgradeable and full-level views. An upgrade click sends a request, and the
 * Illustration_Upgrade_OK event, watched between OnRegister and OnUnRegister, refreshes the row
 * whose group matches. IllustrationSubItem draws an actor, equipment or pet tile, grayed and
 * tinted when it falls short of the required level.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.UIExtern;
using LitJson;
using UnityEngine;
using HotUpdate.Play;
using Spine;
using Spine.Unity;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Playables;
using HotUpdate.Event;
using System.Linq;


namespace HotUpdate.Play
{
    /// <summary>
    /// One instance per recycled cell. SetData rebinds it to another IllustrationInfo, so every
    /// view field is rewritten on each bind rather than assumed from an earlier one.
    /// </summary>
    public class IllustrationItem : LoopScrollCellItemDelegate
    {
        public S3Button upgradeBtn;
        public Image toIma;
        public Image bestLevelIma;
        public Image lockIma;
        public GameObject unLock;
        public Text desTxt;
        public Text itemNameTxt;
        public Text lvTxt;
        public Text lvDes;
        public Text addInfoTxt;
        public Text curTxt;
        public Text nextTxt;
        public RectTransform layout;
        public Transform viewContent;
        
        private Text upgradeBtnTxt;
        private Text bestLevelImaTxt;

        private IllustrationInfo illustrationInfo;
        
        /// <summary>
        /// Pool of tile wrappers for this cell. It only grows: LoadData hides every tile first and
        /// then reactivates as many as the current entry needs.
        /// </summary>
        List<IllustrationSubItem> subItems = new List<IllustrationSubItem>();
        
        /// <summary>
        /// Cached result of IllustrationData.CheckHD for the bound entry. It is recomputed in
        /// SetData and OnUpgrade_OK before RefreshCom reads it to choose between the lock view and
        /// the button state.
        /// </summary>
        private bool canUpgrade;
        
        /// <summary>
        /// Level each tile is compared against. It is the first '_' field of the next level's
        /// condition, or of the current level's condition once no next level exists.
        /// </summary>
        private int conditionLv;
        
        IllustrationMainWindow win;
        GameObject subItemObj;
        Effect effect;
        public IllustrationItem(IllustrationMainWindow window)
        {
            win = window;
        }

        /// <summary>
        /// Looks up every child once per cell. Most paths are under "Content", but the name and
        /// level texts are found from the cell root's "Top". Any missing path throws here, at
        /// setup.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            var tran = transform.Find("Content");
            upgradeBtn = tran.Find("ItemBot/UnLock/UpgradeBtn").GetComponent<S3Button>();
            upgradeBtnTxt = tran.Find("ItemBot/UnLock/UpgradeBtn/Txt").GetComponent<Text>();
            layout = tran.Find("ItemBot/UnLock/Layout").GetComponent<RectTransform>();
            toIma = tran.Find("ItemBot/UnLock/Layout/ToIma").GetComponent<Image>();
            bestLevelIma = tran.Find("ItemBot/UnLock/BestLevelIma").GetComponent<Image>();
            bestLevelImaTxt = tran.Find("ItemBot/UnLock/BestLevelIma/Txt").GetComponent<Text>();
            lockIma = tran.Find("ItemBot/LockIma").GetComponent<Image>();
            unLock = tran.Find("ItemBot/UnLock").gameObject;
            desTxt = tran.Find("DesTxt").GetComponent<Text>();
            itemNameTxt = transform.Find("Top/ItemNameTxt").GetComponent<Text>();
            lvTxt = transform.Find("Top/Lv/LvTxt").GetComponent<Text>();
            lvDes = transform.Find("Top/Lv/Txt").GetComponent<Text>();
            addInfoTxt = tran.Find("ItemBot/UnLock/Layout/AddInfoTxt").GetComponent<Text>();
            curTxt = tran.Find("ItemBot/UnLock/Layout/CurTxt").GetComponent<Text>();
            nextTxt = tran.Find("ItemBot/UnLock/Layout/NextTxt").GetComponent<Text>();
            subItemObj = tran.Find("SubItemGroup/SubItem").gameObject;
            viewContent = tran.Find("SubItemGroup/Viewport/ViewContent");
            
            upgradeBtn.OnClickUpEvent = OnBtnUpgrade;
            upgradeBtnTxt.text = Lang.Ins.Get("升级");
            bestLevelImaTxt.text = Lang.Ins.Get("满级");
            lvDes.text = "LV";
        }

        /// <summary>
        /// Every registered cell receives every upgrade success, so OnUpgrade_OK filters by group.
        /// Registration must be undone in OnUnRegister, or recycled cells would keep reacting.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            Event.EventModule.Ins.WatchEvent(EventId.Illustration_Upgrade_OK, OnUpgrade_OK);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Illustration_Upgrade_OK, OnUpgrade_OK);
        }

        public override void OnClear()
        {
            base.OnClear();
            effect?.Release();
            effect = null;
        }

        /// <summary>
        /// Order matters here. conditionLv must be set before LoadData, because tiles are colored
        /// against it, and canUpgrade before RefreshCom, because it decides between the locked and
        /// unlocked view.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);

            illustrationInfo = data as IllustrationInfo;
            RefreshConditionLv();

            canUpgrade = ManagedSingleton<IllustrationData>.Ins.CheckHD(illustrationInfo);
            LoadData();
            RefreshCom();
        }

        private void RefreshConditionLv()
        {
            if (illustrationInfo.nextDb != null)
            {
                // Example: condition "5_2001=2002" gives conditionLv 5. Convert.ToInt32 throws if
                // that field is not a number.
                conditionLv = Convert.ToInt32(illustrationInfo.nextDb.condition.Split('_')[0]);
            }
            else
            {
                conditionLv = Convert.ToInt32(illustrationInfo.db.condition.Split('_')[0]);
            }
        }

        void RefreshCom()
        {
            lvTxt.text = String.Format("{0}", illustrationInfo.level);
            itemNameTxt.text = Lang.Ins.DBGet(illustrationInfo.db.name);
            if (illustrationInfo.nextDb != null)
            {
                // While a next level exists, the description shows what the next level gives
                // rather than the current one.
                desTxt.text = Lang.Ins.DBGet(illustrationInfo.nextDb.describe);
            }
            else
            {
                desTxt.text = Lang.Ins.DBGet(illustrationInfo.db.describe);
            }

            // A level-0 entry that cannot be upgraded only shows the lock image and skips the
            // attribute texts. A level-0 entry that can be upgraded falls through, so its first
            // activation button is shown.
            if (illustrationInfo.level == 0 && !canUpgrade)
            {
                GameObjectUtil.SetActive(unLock, false);
                GameObjectUtil.SetActive(lockIma.gameObject, true);
                return;
            }
            
            GameObjectUtil.SetActive(unLock, true);
            GameObjectUtil.SetActive(lockIma.gameObject, false);
            
            SetAddText(illustrationInfo);
       
            if (canUpgrade)
            {
                // Only an upgradeable entry gets the normal button. Otherwise the button is
                // grayed, although OnBtnUpgrade still runs and then returns silently through the
                // CheckHD test.
                upgradeBtn.SetDefault();               
            }
            else
            {
                effect?.Release();
                effect = null;
                upgradeBtn.SetGray(false);
            }
        }

        /// <summary>
        /// Tile ids always come from the current level's condition, while the threshold may come
        /// from nextDb. Example: "3_101=102=103" yields tiles for ids 101, 102 and 103, and tiles
        /// past index 2 stay hidden.
        /// </summary>
        void LoadData()
        {
            foreach (var t in subItems)
            {
                t.SetUnActive();
            }

            var arr = illustrationInfo.db.condition.Split('_')[1].Split('=');
           
            for (int i = 0; i < arr.Length; i++)
            {
                // A new tile is instantiated only when the pool is shorter than i + 1, so tile i
                // is reused across binds of this cell.
                if (subItems.Count < i + 1)
                {
                    var obj = UnityEngine.Object.Instantiate(subItemObj, viewContent);
                    subItems.Add(new IllustrationSubItem(obj.transform,win));
                }
                // Type 1 lists actors and type 2 lists pets; any other type is treated as
                // equipment ids.
                if (illustrationInfo.db.type == 1)
                {
                    var actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(Convert.ToInt32(arr[i]));
                    // When the lookup fails, an error is logged and SetData is skipped, so this
                    // tile stays hidden from the first loop.
                    if (actorInfo == null)
                    {
                        LogUtil.LogError($"图鉴配置错误， 找不到古神。id={illustrationInfo.db.id}");
                    }
                    else
                    {
                        subItems[i].SetData(conditionLv, actorInfo);
                    }
                }
                else if (illustrationInfo.db.type == 2)
                {
                    var petInfo =  ManagedSingleton<PetAbsData>.Ins.GetPetInfo(Convert.ToInt32(arr[i]));
                    if (petInfo == null)
                    {
                        LogUtil.LogError($"图鉴配置错误， 找不到宠物。id={illustrationInfo.db.id}");
                    }
                    else
                    {
                        subItems[i].SetData(conditionLv, petInfo);
                    }
                }
                else
                {
                    var equipInfo =  ManagedSingleton<EquipData>.Ins.GetEquipById(Convert.ToInt32(arr[i]));
                    if (equipInfo == null)
                    {
                        LogUtil.LogError($"图鉴配置错误， 找不到装备。id={illustrationInfo.db.id}");
                    }
                    else
                    {
                        subItems[i].SetData(conditionLv, equipInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Checks again before sending, because the row may be stale. Success comes back through
        /// OnUpgrade_OK and not from this call.
        /// </summary>
        void OnBtnUpgrade()
        {
            if (illustrationInfo.nextDb == null)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已经到达满级了"));
                return;
            }
            if (!ManagedSingleton<IllustrationData>.Ins.CheckHD(illustrationInfo))
            {
                return;
            }
            var itemInfo = cellItem.Data as IllustrationInfo;
            BaseRequester<IllustrationRequester>.Ins.Upgrade(itemInfo.type,itemInfo.group);   
        }
        /// <summary>
        /// data is expected to be a boxed int group id, and unboxing throws for anything else. The
        /// refresh reads level and db from the same illustrationInfo object, so new values appear
        /// only if that object was updated. conditionLv is refreshed before LoadData recolors the
        /// tiles.
        /// </summary>
        void OnUpgrade_OK(object data)
        {
            if ((int)data == illustrationInfo.group)
            {
                lvTxt.text = String.Format("{0}", illustrationInfo.level);
                itemNameTxt.text = Lang.Ins.DBGet(illustrationInfo.db.name);  
                canUpgrade = ManagedSingleton<IllustrationData>.Ins.CheckHD(illustrationInfo);
                RefreshConditionLv();
                RefreshCom();
                LoadData();
            }
        }

        /// <summary>
        /// Shows only the first attribute of the current and next level: its name, its value now
        /// ("0" at level 0), and its value after upgrading. At full level, the arrow, next value
        /// and button give way to the full-level image.
        /// </summary>
        private void SetAddText(IllustrationInfo illustrationinfo)
        {
            var attrs = illustrationInfo.db.ATTR_AttributeStruct1;
            
            if (attrs.Count > 0)
            {
                addInfoTxt.text = AttrUtils.GetAttrName(attrs.First().Key);
            }

            curTxt.text = illustrationinfo.level == 0 ? "0" : AttrUtils.GetAttrValueStr(attrs.First().Key, attrs.First().Value);
            if (illustrationinfo.nextDb == null)
            {
                GameObjectUtil.SetActive(toIma.gameObject, false);
                GameObjectUtil.SetActive(nextTxt.gameObject, false);
                GameObjectUtil.SetActive(upgradeBtn.gameObject, false);
                GameObjectUtil.SetActive(bestLevelIma.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(toIma.gameObject, true);
                GameObjectUtil.SetActive(nextTxt.gameObject, true);
                GameObjectUtil.SetActive(upgradeBtn.gameObject, true);
                GameObjectUtil.SetActive(bestLevelIma.gameObject, false);
                var attrs1 = illustrationInfo.nextDb.ATTR_AttributeStruct1;
                if (attrs1.Count > 0)
                {
                    nextTxt.text = AttrUtils.GetAttrValueStr(attrs1.First().Key, attrs1.First().Value);
                }
            }
            // Rebuilds the layout in the same frame, so the group resizes to the changed text
            // widths before it is drawn.
            LayoutRebuilder.ForceRebuildLayoutImmediate(layout);
        }
        
    }

    /// <summary>
    /// Wraps one instantiated tile. The equipment lock image sits at the tile root, while the actor
    /// lock and star sit under ActorLevel, so each overload switches its own set.
    /// </summary>
    public class IllustrationSubItem
    {
        // 图鉴资源
        private Transform transform;
        
        private Image bg;
        private Image icon;
        private Text jieLevel;

        private GameObject equipLevel;
        private Text equipLevelTxt;
        private Image equipLockIma;

        private GameObject actorLevel;
        private Text actorLevelTxt;
        private Image actorLockIma;
        private Image actorStarIma;

        IllustrationMainWindow win;
        public IllustrationSubItem(Transform transform, IllustrationMainWindow window)
        {
            win = window;
            this.transform = transform;
            bg = transform.Find("Bg").GetComponent<Image>();
            icon = transform.Find("Icon").GetComponent<Image>();
            jieLevel = transform.Find("JieLevel").GetComponent<Text>();
            equipLevel = transform.Find("EquipLevel").gameObject;
            equipLevelTxt = transform.Find("EquipLevel/LevelTxt").GetComponent<Text>();
            equipLockIma = transform.Find("LockIma").GetComponent<Image>();
            actorLevel = transform.Find("ActorLevel").gameObject;
            actorLevelTxt = transform.Find("ActorLevel/StarTxt").GetComponent<Text>();
            actorLockIma = transform.Find("ActorLevel/LockIma").GetComponent<Image>();
            actorStarIma = transform.Find("ActorLevel/StarIma").GetComponent<Image>();
        }

        public void SetUnActive()
        {
            GameObjectUtil.SetActive(transform, false);
        }

        /// <summary>
        /// The actor is owned when proto is non-null; otherwise the whole tile is grayed and
        /// locked. An owned actor shows its star count. Example: upgradeLevel 5 with 3 stars gives
        /// red text and a gray star, while the icon stays in color.
        /// </summary>
        public void SetData(int upgradeLevel,ActorInfo info)
        {
            GameObjectUtil.SetActive(transform, true);
            GameObjectUtil.SetActive(equipLevel,false);
            GameObjectUtil.SetActive(actorLevel,true);
            GameObjectUtil.SetActive(jieLevel,true);

            GameObjectUtil.SetActive(equipLockIma.gameObject, false);
                      
            win.LoadTex2d(UIAssetDefine.AtLoadHead + info.db.head,icon);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.db.quality), bg);
            // The tier label is a sprite string built from quality; a null result becomes an empty
            // string.
            jieLevel.text =
                UIConfigure.NumToSprite(UIConfigure.GetHeroQuaStr(info.db.quality), info.db.quality) ?? "";
            if (info.proto == null)
            {
                icon.Gray(true);
                bg.Gray(true);
                GameObjectUtil.SetActive(actorLockIma.gameObject, true);
                GameObjectUtil.SetActive(actorLevelTxt.gameObject, false);
                GameObjectUtil.SetActive(actorStarIma.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(actorLockIma.gameObject, false);
                GameObjectUtil.SetActive(actorLevelTxt.gameObject, true);
                GameObjectUtil.SetActive(actorStarIma.gameObject, true);
                actorLevelTxt.text = String.Format("{0}", info.proto.Star);
                icon.Gray(false);
                bg.Gray(false);
                if (upgradeLevel > info.proto.Star)
                {
                    actorLevelTxt.color = Color.red;
                    actorStarIma.Gray(true);
                }
                else
                {
                    actorStarIma.Gray(false);
                    actorLevelTxt.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Level 0 means the equipment is not held, which shows the lock and hides the level. When
        /// it is held below upgradeLevel, both the icon and the background gray out, unlike actors.
        /// Example: upgradeLevel 4 with lv 4 stays white and in color.
        /// </summary>
        public void SetData(int upgradeLevel,EquipInfo info)
        {
            GameObjectUtil.SetActive(transform, true);
            GameObjectUtil.SetActive(equipLevel,true);
            GameObjectUtil.SetActive(actorLevel,false);
            GameObjectUtil.SetActive(jieLevel,true);
            
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.db.quality), bg);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + info.db.icon, icon);
            jieLevel.text =
                UIConfigure.NumToSprite(info.db.jieLevel, info.db.quality) ?? "";
            if (info.lv == 0)
            {
                icon.Gray(true);
                bg.Gray(true);
                GameObjectUtil.SetActive(equipLockIma.gameObject, true);
                GameObjectUtil.SetActive(equipLevel, false);
            }
            else
            {
                GameObjectUtil.SetActive(equipLevel,true);
                GameObjectUtil.SetActive(equipLockIma.gameObject, false);
                equipLevelTxt.text = string.Format("{0}", info.lv);
                if (upgradeLevel > info.lv)
                {
                    equipLevelTxt.color = Color.red;
                    icon.Gray(true);
                    bg.Gray(true);
                }
                else
                {
                    icon.Gray(false);
                    bg.Gray(false);
                    equipLevelTxt.color = Color.white;
                }
            }
        }
        
        /// <summary>
        /// Pets reuse the equipment level widgets and lock image and follow the same rules, keyed
        /// on info.Level.
        /// </summary>
        public void SetData(int upgradeLevel,PetInfo info)
        {
            GameObjectUtil.SetActive(transform, true);
            GameObjectUtil.SetActive(equipLevel,true);
            GameObjectUtil.SetActive(actorLevel,false);
            // Pets show no tier text, so jieLevel is hidden. It stays hidden only for this
            // overload, because the other SetData overloads set its text and reactivate it.
            GameObjectUtil.SetActive(jieLevel,false);
            
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.DB.quality), bg);
            win.LoadTex2d(UIAssetDefine.AtLoadItem + info.DB.icon, icon);
            if (info.Level == 0)
            {
                icon.Gray(true);
                bg.Gray(true);
                GameObjectUtil.SetActive(equipLockIma.gameObject, true);
                GameObjectUtil.SetActive(equipLevel, false);
            }
            else
            {
                GameObjectUtil.SetActive(equipLevel,true);
                GameObjectUtil.SetActive(equipLockIma.gameObject, false);
                equipLevelTxt.text = string.Format("{0}", info.Level);
                if (upgradeLevel > info.Level)
                {
                    equipLevelTxt.color = Color.red;
                    icon.Gray(true);
                    bg.Gray(true);
                }
                else
                {
                    icon.Gray(false);
                    bg.Gray(false);
                    equipLevelTxt.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Caches the image on the given object, plus the name text and name anchor under its
    /// "name_img" child.
    /// </summary>
    class ShareItem
    {
        public Image icon;
        public Text name;
        public GameObject obj;
        public Transform namePos;
        private ActorDB db;
        public ShareItem(GameObject p, ActorDB cfg)
        {
            obj = p;
            db = cfg;
            icon = p.GetComponent<Image>();
            name = p.transform.Find("name_img/name_txt").GetComponent<Text>();
            namePos = p.transform.Find("name_img").GetComponent<Transform>();
        }
    }
}
