/*
 * Drives one cell of a SuperScrollView loop list that shows a reward item. Initialize builds the
 * component wrapper once and hooks the icon click. SetData runs for each bound record: it releases
 * any effect left from the previous record, then either hides an empty slot or calls Draw. Draw
 * fills in the icon, the quality frame, the grade or quality badges and the count, and adds a
 * background effect at quality 3 and above. Textures load through the owning BaseView, and tapping
 * a real item opens a BagPropTipPop for that ItemEntity.
 */
using AOT;
using SuperScrollView;
using UnityEngine;
using HotUpdate.UI;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FestivePropItem : LoopListViewItem2Delegate
    {
        /// <summary>
        /// Record bound by SetData through an as-cast, so it is null when the data is of another
        /// type.
        /// </summary>
        public ItemEntity Item;
        private BaseView win;
        public FestivePropItemComponent component;
        /// <summary>
        /// Background effect started by Draw. List cells are recycled, so SetData releases it
        /// before rebinding; otherwise effects from earlier records would pile up under quaBg.
        /// </summary>
        public Effect effect;
       
        public FestivePropItem(BaseView window)
        {
            this.win = window;
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            // The component lookup must exist before SetData runs, because SetData and Draw read
            // its fields.
            component = new FestivePropItemComponent(transform);

            component.prizeIcon.OnClickEvent = OnClickBtn;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Null data leaves the cell as it was last drawn, including any running effect.
            if(data == null) return;
            
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }

            Item = data as ItemEntity;
            // Reactivate first, because a recycled cell may have been hidden by an earlier -1
            // record.
            GameObjectUtil.SetActive(component.all, true);

            // An itemId of -1 marks an empty slot. The cell is hidden and Draw is skipped, so
            // itemBaseDB is never read for it.
            if (Item.itemId == -1)
            {
                GameObjectUtil.SetActive(component.all, false);
                return;
            }
            Draw();
        }

        private void OnClickBtn()
        {
            // Same empty-slot guard as SetData, so a hidden cell cannot open a tip.
            if (Item.itemId == -1) return;
            WindowManager.Ins.Open<BagPropTipPop>(UIRootType.PopUI, new BagPropTipPop.Data { itemData = Item });
        }

        private void Draw()
        {
            int itemId = Item.itemId;
            // The icon path is the item atlas prefix plus the configured icon name, and the frame
            // sprite is chosen by quality.
            win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, component.prizeIcon.gameObject.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), component.quaBg.GetComponent<Image>());
            GameObjectUtil.SetActive(component.actor_Qua.gameObject, Item.itemBaseDB.itemType == ItemType.AddActorItem);
            // Grade text starts hidden; only the Equip branch further down shows it again.
            GameObjectUtil.SetActive(component.jie, false);

            if (Item == null)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
            }
            else
            {
                // Badge choice by item type: actor and card items show a quality sprite, equipment
                // and pet items show grade-and-quality sprite text, and any other type hides the
                // text badge.
                if (Item.itemBaseDB.itemType == ItemType.AddActorItem || Item.itemBaseDB.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                    GameObjectUtil.SetActive(component.actor_Qua, true);
                    component.actor_Qua.text = UIConfigure.GetSpriteByQua(Item.itemBaseDB.quality);
                }
                else if (Item.itemBaseDB.itemType == ItemType.AddEquipItem)
                {
                    AddEquipItemDB itemDB = Item.itemBaseDB as AddEquipItemDB;
                    // Grade and quality here come from the linked EquipDB row, not from the item's
                    // own quality.
                    EquipDB equipdb = DB.Get<EquipDB>(itemDB.equipId);

                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(equipdb.jieLevel, equipdb.quality);
                }
                else if (Item.itemBaseDB.itemType == ItemType.PetItem)
                {
                    var itemData = Item.itemBaseDB as PetUpgradeItemDB;
                    var petInfo = DB.Get<PetDB>(itemData.petId);
                    // An unknown pet id returns early, so the count, grade text and effect are not
                    // updated for this record.
                    if (petInfo == null)
                    {
                        return;
                    }

                    GameObjectUtil.SetActive(component.quaTxt, true);
                    GameObjectUtil.SetActive(component.actor_Qua, false);
                    component.quaTxt.text = UIConfigure.NumToSprite(petInfo.jieLevel, Item.itemBaseDB.quality);
                }
                else
                {
                    GameObjectUtil.SetActive(component.quaTxt, false);
                }

                component.prizeNum.text = Item.count.ToString();

                if (Item.itemBaseDB.itemType == ItemType.Equip)
                {
                    AwakenEquipDB itemData = Item.itemBaseDB as AwakenEquipDB;
                    GameObjectUtil.SetActive(component.jie, true);
                    component.jie.text = string.Format(Lang.Ins.Get("{0}阶"), itemData.jieLevel);
                }
                // At quality 3 or above, a background effect is attached to the frame. The
                // callback moves it to first sibling so it draws behind the icon, and scales it to
                // 0.8.
                if (Item.itemBaseDB.quality >= 3)
                {
                    int effectId = UIConfigure.GetItemBgEffectByQuality(Item.itemBaseDB.quality);

                    effect =  EffectUtils.PlayEffecting(effectId, component.quaBg.transform, Vector3.zero, effect =>
                    {
                    effect.EffTrans.SetAsFirstSibling();
                    effect.SetScale(0.8f);
                    }, null, false, false);
                    
                }
            }
        }
    }
}
