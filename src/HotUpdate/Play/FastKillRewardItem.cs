/*
 * Shows one reward slot: the constructor wraps the slot's transform in a
 * ChargeFirstRewardItemComponent and binds its S3Button to OnClick, SetData stores an item and
 * redraws via RefreshData, and OnClick opens the item tip. RefreshData draws one of three looks: a
 * known item, a placeholder from the first chooseData entry, or an empty quality-0 frame. The glow
 * effect is the only state carried between redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{

    public class FastKillRewardItem
    {

        private BaseView win;
        private ChargeFirstRewardItemComponent component;
        public Transform Transform { get; private set; }
        private S3Button btn;
        private CommonItemData itemData;

        private System.Collections.Generic.List<CommonItemData> chooseData;

        /// <summary>
        /// The transform must carry an S3Button; assigning OnClickEvent replaces any handler
        /// already set on it.
        /// </summary>
        public FastKillRewardItem(Transform trans, BaseView window)
        {
            this.Transform = trans;
            this.win = window;
            component = new ChargeFirstRewardItemComponent(Transform);
            btn = Transform.GetComponent<S3Button>();
            btn.OnClickEvent = new System.Action(OnClick);
        }

        Effect effect;
        /// <summary>
        /// Nulling the field makes repeat calls harmless; RefreshData calls this first, so effects
        /// never stack under effectParent.
        /// </summary>
        public void ReleaseEffect()
        {
            if (effect != null)
            {
                effect.Release();
                effect = null;
            }
        }
        
        /// <summary>
        /// Null is accepted: the slot is still shown and RefreshData falls through to the
        /// placeholder or the empty frame.
        /// </summary>
        public void SetData(CommonItemData temp)
        {
            GameObjectUtil.SetActive(this.Transform, true);
            this.itemData = temp;
            RefreshData();
        }

        private void RefreshData()
        {
            // Both grade texts are blanked because only some item types write them, so a reused
            // slot would otherwise keep the previous item's text.
            component.quaTxt.text = "";
            component.qua1Txt.text = "";

            ReleaseEffect();
            if (itemData != null)
            {
                var itemBaseDB = itemData.ItemBaseDB;
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDB.quality), this.btn.image);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, this.component.icon);
                component.numTxt.text = itemData.GetNumStr();
                // Actor items fill quaTxt while equip and pet items fill qua1Txt, hence a separate
                // if rather than part of the chain below.
                if (itemBaseDB.itemType == ItemType.AddActorItem)
                {
                    component.quaTxt.text = UIConfigure.GetSpriteByQua(itemBaseDB.quality);
                }

                if (itemBaseDB.itemType == ItemType.AddEquipItem)
                {
                    // The itemType check guarantees the as-cast gives an AddEquipItemDB; the
                    // sprite text combines jieLevel with quality.
                    var equipDB = DB.Get<EquipDB>((itemBaseDB as AddEquipItemDB).equipId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);

                }
                else if (itemBaseDB.itemType == ItemType.PetItem)
                {
                    var petDB = DB.Get<PetDB>((itemBaseDB as PetUpgradeItemDB).petId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(petDB.jieLevel, petDB.quality);
                }

                // Glow starts at quality 3; below that, effect stays null after the ReleaseEffect
                // call above.
                if (itemData.ItemBaseDB.quality >= 3)
                {
                    int efID = GetEffectByQuality(itemData.ItemBaseDB.quality);
                    effect = EffectUtils.PlayEffecting(efID, component.effectParent.transform, Vector3.zero);
                }

            }
            //如果没有数据为随机物品
            else if (chooseData != null && chooseData.Count > 0)
            {
                // Only the first candidate sets the grade sprite and glow; this branch loads no
                // icon or count.
                var item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(chooseData[0].Id);

                if (item.itemType == ItemType.AddEquipItem)
                {
                    var equipDB = DB.Get<EquipDB>((item as AddEquipItemDB).equipId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(equipDB.jieLevel, equipDB.quality);

                }
                else if (item.itemType == ItemType.PetItem)
                {
                    var petDB = DB.Get<PetDB>((item as PetUpgradeItemDB).petId);
                    component.qua1Txt.text = UIConfigure.NumToSprite(petDB.jieLevel, petDB.quality);
                }

                if (item.quality >= 3)
                {
                    int efID = GetEffectByQuality(item.quality);
                    effect = EffectUtils.PlayEffecting(efID, component.effectParent.transform, Vector3.zero);
                }

            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(0), this.btn.image);
            }

            // refreshIcon depends only on chooseData being non-null, so an empty list still shows
            // it.
            GameObjectUtil.SetActive(component.infoGroup, itemData != null);
            GameObjectUtil.SetActive(component.refreshIcon, chooseData != null);
            GameObjectUtil.SetActive(component.questionIcon, itemData == null);
            
            GameObjectUtil.SetActive(component.hD, false);

            GameObjectUtil.SetActive(component.hasGetIcon, false);
            GameObjectUtil.SetActive(component.hasGetMask, false);
        }

        private void OnClick()
        {
            if (itemData != null)
                TipsUtils.OpenCommonItemPop(itemData.Id,null);
        }

        /// <summary>
        /// Qualities 3 to 9 each have their own effect id, and anything else falls back to quality
        /// 3's; e.g. quality 10 returns the same id as 3.
        /// </summary>
        private int GetEffectByQuality(int quality)
        {
            switch (quality)
            {
                case 3:
                    return 2000232;
                case 4:
                    return 2000233;
                case 5:
                    return 2000234;
                case 6:
                    return 2000236;
                case 7:
                    return 2000237;
                case 8:
                    return 2000238;
                case 9:
                    return 2000235;
                default:
                    return 2000232;
            }
        }

    }
}
