/*
 * Renders one stone cell in MeridianStoneView's recycled list and opens a stone tip window on
 * click. SetData hides the cell unless the stone's type equals win.CurEqyuipType+1. It marks the
 * cell as selected when the stone is the one already set in that slot. It also shows a red dot
 * when ImmortalStoneData allows equipping it and it beats the slot's current stone or the slot is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class MeridianPropItem : LoopScrollCellItemDelegate
    {
        private MeridianEquipItemComponent component;
        private MeridianStoneView win;
        /// <summary>
        /// Null after SetData(null), and OnClickItem then does nothing.
        /// </summary>
        private ItemEntity itemData;    //数据
        private int id;
        private int type;
        private int idx;
        private bool isSelec;
        
        public MeridianPropItem(MeridianStoneView win)
        {
            this.win = win;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new MeridianEquipItemComponent(trans);
            component.prizeIcon.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            if(data != null)
            {
                itemData = data as ItemEntity;
                type = (itemData.itemBaseDB as ImmortalStoneDB).type;
                idx = itemData.idx;
                // Stone types are 1-based while the view's current type is 0-based: with
                // CurEqyuipType 2, only stones of type 3 stay visible.
                if (type != win.CurEqyuipType+1)
                {
                    GameObjectUtil.SetActive(component.mTransform, false);
                    return;
                }
                // The stone currently in this slot, looked up by the 0-based slot; it may be null.
                var item=ManagedSingleton<BagData>.Ins.GetStoneItemByIdx(type-1);
                GameObjectUtil.SetActive(component.mTransform, true);
                id = itemData.itemId;
                win.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.itemBaseDB.icon, component.prizeIcon.GetComponent<Image>());
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.itemBaseDB.quality), component.mTransform.GetComponent<Image>());            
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
                // Counts as the same stone only if itemId, idx and stashType all match, so two
                // copies of one item stay distinct.
                isSelec = item!= null && item.itemId == itemData.itemId&& item.idx == itemData.idx&& item.stashType == itemData.stashType;
                GameObjectUtil.SetActive(component.select, isSelec);
                component.prizeNum.text = string.Format(Lang.Ins.Get("{0}阶"), (itemData.itemBaseDB as ImmortalStoneDB).jieLevel);
                if(itemData.ImmortalStoneProto.QhLevel != 0)
                {
                    GameObjectUtil.SetActive(component.level,true);
                    component.level.text = string.Format("{0}", itemData.ImmortalStoneProto.QhLevel);
                }
                else
                {
                    component.level.text = "";
                    GameObjectUtil.SetActive(component.level,false);
                }
                // The red dot needs IsCanEquip and either an empty slot or a StonePosSort result
                // below 0 against the current stone.
                GameObjectUtil.SetActive(component.hD, ManagedSingleton<ImmortalStoneData>.Ins.IsCanEquip(itemData)&& (item==null|| ManagedSingleton<BagData>.Ins.StonePosSort(itemData, item)<0));
            }
            else
            {
                itemData = null;
            }
        }
        private void OnClickItem()
        {
            if (itemData != null && !isSelec)//当前要替换，且点的不是当前选中的
            {
                Singleton<WindowManager>.Ins.Open<NewStoneTipWindow>(UIRootType.PopUI,new NewStoneTipWindow.Data
                { 
                    itemData = itemData
                });
            }
        }
    }
}
