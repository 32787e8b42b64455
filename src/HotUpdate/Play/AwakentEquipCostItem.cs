/*
 * Shows one forge cost entry in a scroll list: the item's icon, its quality frame and an
 * owned/required count. The owned amount is white when it covers the cost and red when it falls
 * short. The required amount comes from the ItemEntity count. The owned amount comes from BagData,
 * as a BigInt for currencies and as an int bag count for other items.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AwakentEquipCostItem : LoopScrollCellItemDelegate
    {
        private AwakenEquipForgeCostItemComponent component;
        private BaseView win;
        private RankingBaseInfo info;
        private int id;
        private int type;
        private int idx;


        public AwakentEquipCostItem(BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new AwakenEquipForgeCostItemComponent(trans);
            component.prizeIcon.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }

        public override void SetData(object data)
        {
            if (data == null)
            {
                return;
            }

            ItemEntity t = data as ItemEntity;
            // Icon and quality come from BagData's item table by id, not from the entity passed
            // in.
            ItemBaseDB get = ManagedSingleton<BagData>.Ins.GetItemBaseDB(t.itemId);
            id = t.itemId;
            win.LoadTex2d(UIAssetDefine.AtLoadItem + get.icon,
                component.prizeIcon.GetComponent<Image>());
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(get.quality),
                component.mTransform.GetComponent<Image>());
            if (ManagedSingleton<BagData>.Ins.IsCurrency(id))
            {
                BigInt valuechar = ManagedSingleton<BagData>.Ins.GetValues(id);
                // Equal amounts count as enough: owning 10 of a cost of 10 shows white 10/10,
                // while owning 9 shows red 9/10.
                if (t.count <= valuechar)
                {
                    component.prizeNum.text = $"<color=#ffffff>{valuechar.ToString(2)}</color>/{t.count}";
                }
                else
                {
                    component.prizeNum.text = $"<color=#ff3636>{valuechar.ToString(2)}</color>/{t.count}";
                }
            }
            else
            {
                int valueint = ManagedSingleton<BagData>.Ins.GetBagItemCount(id);
                if (t.count <= valueint)
                {
                    component.prizeNum.text = $"<color=#ffffff>{valueint}</color>/{t.count}";
                }
                else
                {
                    component.prizeNum.text = $"<color=#ff3636>{valueint}</color>/{t.count}";
                }
            }
        }

        private void OnClickItem()
        {
            // Opens the common item tip for the id stored by the last SetData call.
            TipsUtils.OpenCommonItemPop(id, null);
        }
    }
}
