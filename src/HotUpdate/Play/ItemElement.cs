/*
 * Fills one row of the item list in ItemPopWindow from an ItemBaseDB. Initialize caches the child
 * widgets once. SetData then writes the item's icon, owned count, stock progress, texts and
 * selection highlight. The Get button opens the list of ways to obtain the item. The owning window
 * is passed in at construction and supplies texture loading and the currently focused ItemId.
 */
using System;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
    public class ItemElement : LoopScrollCellItemDelegate
    {
            /// <summary>
            /// Row currently shown. SetData sets it and the Get button handler reads it, so SetData
            /// must run before the button is clicked.
            /// </summary>
            private ItemBaseDB db;
            [NonSerialized] public S3Button getBtn;
            [NonSerialized] public GameObject selectBg;
            [NonSerialized] public Image icon;
            [NonSerialized] public Image icon_Ima;
            [NonSerialized] public Image numBg_Txt;
            [NonSerialized] public Image line;
            [NonSerialized] public Image progressBar;
            [NonSerialized] public Image progressFinish;
            [NonSerialized] public Text num_Txt;
            [NonSerialized] public Text name_Tex;
            [NonSerialized] public Text useDesTxt;
            [NonSerialized] public Text btn_Tex;

            /// <summary>
            /// May be null; SetData then skips every texture load and the selection highlight.
            /// </summary>
            private ItemPopWindow win;
    
            public ItemElement(ItemPopWindow window)
            {
                win = window;
            }
        
            /// <summary>
            /// Looks up fixed child paths under the cell. Transform.Find returns null for a missing
            /// path, so a prefab without any of these children makes this throw. Must run before
            /// SetData, which writes to every cached widget.
            /// </summary>
            public override void Initialize(LoopScrollCellItem item , Transform transform)
            {
                base.Initialize(item , transform);
                getBtn = transform.Find("GetBtn").GetComponent<S3Button>();
                selectBg = transform.Find("SelectBg").gameObject;
                icon = transform.Find("Icon").GetComponent<Image>();
                icon_Ima = transform.Find("Icon/Icon_Ima").GetComponent<Image>();
                numBg_Txt = transform.Find("Icon/NumBg_Txt").GetComponent<Image>();
                line = transform.Find("Line").GetComponent<Image>();
                progressBar = transform.Find("Icon/NumBg_Txt/Progress_Bar").GetComponent<Image>();
                progressFinish = transform.Find("Icon/NumBg_Txt/Progress_Finish").GetComponent<Image>();
                num_Txt = transform.Find("Icon/NumBg_Txt/Num_Txt").GetComponent<Text>();
                name_Tex = transform.Find("Name_Tex").GetComponent<Text>();
                useDesTxt = transform.Find("UseDesTxt").GetComponent<Text>();
                btn_Tex = transform.Find("GetBtn/Btn_Tex").GetComponent<Text>();
                btn_Tex.text = Lang.Ins.Get("获取");
                getBtn.OnClickEvent = OnBtnUseWayOpen;
            }

            public override void SetData(object data)
            {
                base.SetData(data);
                
                // The cast throws if the list holds anything but ItemBaseDB.
                db = (ItemBaseDB)data;

                // The highlight is cleared first and is only turned on again below, when a window
                // is attached and this row's id equals its ItemId.
                GameObjectUtil.SetActive(selectBg , false);
                win?.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, icon_Ima);

                long count = 0;
                // count feeds the progress bar. For some currency ids the shown text comes from
                // another data source, while count still comes from BagData values.
                switch (db.itemType)
                {
                    case ItemType.Currency:
                        // Specific ids read their value from talent, skill, guild or conquer data;
                        // every other id falls back to BagData's string form.
                        num_Txt.text = db.id switch
                        {
                            17 => $"{ManagedSingleton<TalentData>.Ins.TalentPoint}",
                            501 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(1)}",
                            502 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(2)}",
                            503 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(3)}",
                            504 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(4)}",
                            505 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(5)}",
                            506 => $"{ManagedSingleton<SkillData>.Ins.GetSkillPoint(6)}",
                            4 => $"{ManagedSingleton<GuildInfoData>.Ins.GuildCost}",
                            0 => $"{ManagedSingleton<BagData>.Ins.GetValues(db.id).ToLong()}",
                            23 => $"{ManagedSingleton<ConquerData>.Ins.Energy}",
                            _ => ManagedSingleton<BagData>.Ins.GetValuesStr(db.id)
                        };
                        count = ManagedSingleton<BagData>.Ins.GetValues(db.id).ToLong();
                        break;
                    case ItemType.Card:
                        count = ManagedSingleton<BagData>.Ins.GetCardCountForItemId(db.id);
                        num_Txt.text = $"{count}";
                        break;
                    default:
                        count = ManagedSingleton<BagData>.Ins.GetBagItemCount(db.id);
                        num_Txt.text = $"{count}";
                        break;
                }
                
                // A storeCount of zero or less divides by 1 and hides both bars below. Example:
                // count 30 with storeCount 100 gives 0.3 and shows the bar; count 120 gives 1.2
                // and shows the finish mark instead.
                var progress = (count / (float)(db.storeCount > 0 ? db.storeCount : 1));
                progressBar.fillAmount = progress;
                GameObjectUtil.SetActive(progressBar , progress < 1 && db.storeCount > 0);
                GameObjectUtil.SetActive(progressFinish , progress >= 1 && db.storeCount > 0);
                
                name_Tex.text = Lang.Ins.DBGet(db.name);
                useDesTxt.text = Lang.Ins.DBGet(db.useDescribe);
                if (win != null) {
                    // The quality frame goes on icon, while the item picture was loaded into
                    // icon_Ima above.
                    win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(db.quality), icon);
                    GameObjectUtil.SetActive(selectBg , db.id == win.ItemId);
                }
            }
            
            /// <summary>
            /// An empty sourceDescribe shows a tip instead of opening the window, since
            /// ItemWaysPopWindow builds its list from that string.
            /// </summary>
            private void OnBtnUseWayOpen()
            {
                if (string.IsNullOrEmpty(db.sourceDescribe))
                {
                    TipsUtils.OpenTips("无获取途径");
                    return;
                }

                // db is passed as the window data, and ItemWaysPopWindow.SwitchView reads it back
                // as an ItemBaseDB.
                Singleton<WindowManager>.Ins.Open<ItemWaysPopWindow>(UIRootType.Tip, db);
            }
    }
}
