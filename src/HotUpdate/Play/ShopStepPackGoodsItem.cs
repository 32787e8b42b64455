/*
 * Draws one selectable reward slot of a pack and lets the player pick which item it grants.
 * SetData chooses the item to show from the purchase record, a single-entry choice list or an
 * earlier pick. It then sets the icon, frame, count, bought mark and a looping light rotation.
 * Clicking the slot opens the gift selection popup while the parent's mask is shown. A pick stores
 * the config entry on the CommodityInfo and redraws through SetData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class ShopStepPackGoodsItem
    {
        private ShopStepPackGoodsItemComponent component;

        private GameObject itemObj;
        private Transform mask;
        private BaseView view;

        private CommodityInfo commodity;
        /// <summary>
        /// Built once with auto-kill off, so OnClear can pause the same tween and a later SetData
        /// can resume it instead of stacking new tweens.
        /// </summary>
        private Tweener tweener;

        public ShopStepPackGoodsItem(BaseView view, Transform transform, Transform mask)
        {
            this.view = view;
            this.mask = mask;
            component = new ShopStepPackGoodsItemComponent(transform);

            component.item.OnClickEvent = OnClickItem;
            component.showIma.OnClickEvent = OpenGiftGroup;
        }

        public void OnClear()
        {
            tweener?.Pause();
        }   

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform, active);
        }

        public void SetAsLastSibling()
        {
            component.mTransform.SetAsLastSibling();
        }

        public void SetData(CommodityInfo commodity)
        {
            this.commodity = commodity;

            //已购送固定
            CommonItemData item = null;
            // A bought pack always shows the item recorded in the purchase. The lookup gives null
            // if that id is no longer in chooseItems, and the slot then draws as unselected.
            if (commodity.historyProto != null)
            {
                item = commodity.config.chooseItems.Find(x=>x.Id == commodity.historyProto.ItemId);
            }
            else if (commodity.config.chooseItems.Count == 1)
            {
                // A single-entry list counts as chosen, so the click shows the item tip and the
                // parent's buy path can read chooseItem.
                commodity.chooseItem = commodity.config.chooseItems[0];
                item = commodity.config.chooseItems[0];
            }
            else if (commodity.chooseItem != null)
            {
                item = commodity.chooseItem;
            }

            // Reads chooseItems[0] whatever is selected, so the list must have at least one entry.
            // The quality label always follows the first choice.
            if (string.IsNullOrEmpty(commodity.config.chooseItems[0].JieLevel))
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, true);
                component.quaTxt.text = UIConfigure.NumToSprite(commodity.config.chooseItems[0].JieLevel, commodity.config.chooseItems[0].ItemBaseDB.quality);
            }

            if (item != null)
            {
                GameObjectUtil.SetActive(component.unSelectIma, false);
                GameObjectUtil.SetActive(component.itemIcon, true);
                GameObjectUtil.SetActive(component.itemCount, true);

                view.LoadTex2d(UIAssetDefine.AtLoadItem + item.ItemBaseDB.icon, component.itemIcon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.ItemBaseDB.quality), component.item.image);
                component.itemCount.text = item.GetNumStr();
            }
            else
            {
                GameObjectUtil.SetActive(component.unSelectIma, true);
                GameObjectUtil.SetActive(component.itemIcon, false);
                GameObjectUtil.SetActive(component.itemCount, false);

                // With nothing chosen, the frame still takes the first choice's quality, so the
                // slot shows the pack's grade before a pick.
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(commodity.config.chooseItems[0].ItemBaseDB.quality), component.item.image);
            }

            GameObjectUtil.SetActive(component.buyIma, commodity.historyProto != null);
            // The button that opens the selector only shows when there is a real choice, meaning
            // more than one entry.
            GameObjectUtil.SetActive(component.showIma, commodity.config.chooseItems.Count > 1);

            GameObjectUtil.SetActive(component.goodsName, commodity.config.shopGroup != null);
            if (commodity.config.shopGroup != null)
            {
                component.goodsName.text = Lang.Ins.DBGet(commodity.config.shopGroup[0].name);
            }

            RectTransform contentTransform = component.mTransform as RectTransform;
            Vector2 value = contentTransform.sizeDelta;
            // The slot is at least 183 wide and grows with the name. A name 150 wide gives 183,
            // and one 240 wide gives 240.
            value.x = Mathf.Max(component.goodsName.GetComponent<RectTransform>().rect.width, 183);
            contentTransform.sizeDelta = value;

            PlayAmin();
        }

        private void PlayAmin()
        {
            if (tweener == null)
            {
                // Turns lightIma's euler angles from 0 to 360 degrees on z over 20 units of tween
                // time, looping without end at a constant rate.
                tweener = DOTween.To(
                    () => new Vector3(0, 0, 0),
                    _ => component.lightIma.GetComponent<RectTransform>().eulerAngles = _,
                    new Vector3(0, 0, 360), 
                    20)
                .SetLoops(-1)
                .SetAutoKill(false)
                .SetEase(Ease.Linear);
            }
            else
            {
                tweener.Play();
            }
        }

        private void OnClickItem()
        {
            // With no pick yet, a click opens the selector. With a pick, it shows that item's tip.
            if (commodity.chooseItem == null)
            {
                OpenGiftGroup();
            }
            else
            {
                TipsUtils.OpenCommonItemPop(commodity.chooseItem.Id);
            }
        }

        private void OpenGiftGroup()
        {
            GameObjectUtil.SetActive(mask, true);
            List<CommonItemData> items = commodity.config.chooseItems;
            // The close callback hides the mask again, so it is hidden both when the popup closes
            // and after a pick.
            TipsUtils.OpenGiftSelectPopView(view, component.item.transform, items, OnSelectGift, () => { GameObjectUtil.SetActive(mask, false); });
        }

        private void OnSelectGift(CommonItemData chooseItem)
        {
            // Stores the config's own entry that matches the picked id, not the popup's object.
            // SetData then redraws the slot and resumes the light tween.
            commodity.chooseItem = commodity.config.chooseItems.Find(x=>x.Id == chooseItem.Id);
            SetData(commodity);
            GameObjectUtil.SetActive(mask, false);
        }
    }
}
