/*
 * Fills a crafting-cost cell with an item's icon, quality frame and owned/required count, and
 * opens a tip for that item when its icon is clicked.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class CreatEquipCostItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipCreatCostItemComponent component;
        private CreatEquipMainWindow win;
        private int id;
        public CreatEquipCostItem(CreatEquipMainWindow win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform trans)
        {
            base.Initialize(item, trans);
            component = new AwakenEquipCreatCostItemComponent(trans);
            component.prizeIcon.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }
        public override void SetData(object data)
        {
            if (data != null)
            {
                ItemEntity item = data as ItemEntity;
                // The id is kept so OnClickItem can show the item without the data object.
                id = item.itemId;
                win.LoadTex2d(UIAssetDefine.AtLoadItem + item.itemBaseDB.icon, component.prizeIcon.GetComponent<Image>());
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.itemBaseDB.quality), component.mTransform.GetComponent<Image>());
                var value = ManagedSingleton<BagData>.Ins.GetBagItemCount(id);
                // The owned count is shown in white when it covers the requirement and in red
                // otherwise, e.g. 3 owned of 5 needed gives red 3/5.
                if (item.count <= value)
                {
                    component.prizeNum.text = string.Format("<color=#ffffff>{0}</color>/{1}", value, item.count);
                }
                else
                {
                    component.prizeNum.text = string.Format("<color=#ff3636>{0}</color>/{1}", value, item.count);
                }
            }
        }
        private void OnClickItem()
        {
            var item = new ItemEntity(id, 0);
            if (item.itemType == ItemType.Equip)
            {
                item.stashType = StashType.Showed;
                // Equipment tips prefer the bag copy, so owned state is shown; otherwise a fresh
                // entity for the id is used.
                var item1 = ManagedSingleton<BagData>.Ins.GetBagItemData(id);
                if (item1 != null)
                    Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data() { itemData = item1 });
                else
                    Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data() { itemData = item });
            }
            else
            {
                // Items other than equipment use the common item popup.
                TipsUtils.OpenCommonItemPop(id);
            }
        }
    }
}
