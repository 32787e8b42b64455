/*
 * Renders one awakening-equipment item in a scrolling list and opens its tip window when clicked.
 * SetData reads the item's AwakenEquipDB entry to get its slot type and fetches the item worn in
 * that slot from BagData. From that comparison it sets the selected frame and the hD marker.
 * OnClickItem then reuses the stored item and selection state.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AwakenEquipPropItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipItemComponent component;
        private BaseView view;
        private ItemEntity itemData;
        private int id;
        private int type;
        private int idx;
        /// <summary>
        /// True when this cell shows the item worn in its slot; clicks on such a cell open nothing.
        /// </summary>
        private bool isSelec = false;

        public AwakenEquipPropItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new AwakenEquipItemComponent(trans);

            component.prizeIcon.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            // A null entry hides the info group and clears itemData, so a later click does
            // nothing.
            GameObjectUtil.SetActive(component.info, data != null);
            if (data == null)
            {
                itemData = null;
                return;
            }
            itemData = data as ItemEntity;
            // The cell is named by its 1-based position, so CellIdx 0 gives AwakenEquipItem1.
            component.mTransform.name = "AwakenEquipItem" + (CellIdx + 1).ToString();
            type = (itemData.itemBaseDB as AwakenEquipDB).type;
            idx = itemData.idx;
            // The worn item is looked up by this item's slot type, not by its idx.
            ItemEntity used = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(type);
            GameObjectUtil.SetActive(component.mTransform, true);
            id = itemData.itemId;
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.itemBaseDB.icon,
                component.prizeIcon.GetComponent<Image>());
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.itemBaseDB.quality),
                component.info);
            GameObjectUtil.SetActive(component.actor_Qua.gameObject, itemData.itemBaseDB.itemType == ItemType.AddActorItem);
            if (itemData.itemBaseDB.itemType == ItemType.AddActorItem)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                component.actor_Qua.text = UIConfigure.GetSpriteByQua(itemData.itemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
            }

            // An item counts as worn only if its item id, idx and stash type all match, so two
            // copies with the same item id are told apart.
            isSelec = used != null && used.itemId == itemData.itemId && used.idx == itemData.idx &&
                      used.stashType == itemData.stashType;
            GameObjectUtil.SetActive(component.select, isSelec);

            component.prizeNum.text =
                string.Format(Singleton<Lang>.Ins.Get("{0}阶"), (itemData.itemBaseDB as AwakenEquipDB).jieLevel);
            // An enhancement level of 0 shows an empty label, and 5 shows +5.
            if (itemData.equipClientProto.QhLevel != 0)
            {
                component.level.text = string.Format("+{0}", itemData.equipClientProto.QhLevel);
            }
            else
                component.level.text = "";
            // hD shows when AwakenEquipData allows equipping and either the slot is empty or this
            // item's GetAwakenEquipAttr score is strictly higher than the worn one's; equal scores
            // leave it hidden.
            GameObjectUtil.SetActive(component.hD, ManagedSingleton<AwakenEquipData>.Ins.IsCanEquip(itemData) && (used == null ||
                                   ManagedSingleton<BagData>.Ins.GetAwakenEquipAttr(itemData) >
                                   ManagedSingleton<BagData>.Ins.GetAwakenEquipAttr(used)));
        }

        private void OnClickItem()
        {
            if (itemData != null)
            {
                if (!isSelec)
                {
                    Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(
                        UIRootType.PopUI, new NewEquipTipWindow.Data {itemData=itemData});
                }
                
            }
            
        }
    }
}
