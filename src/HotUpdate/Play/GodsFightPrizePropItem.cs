/*
 * Shows one reward item in a scroll-list cell: icon, quality frame, quality marker text and count.
 * Clicking the icon opens the item detail popup. SetData stores the ItemEntity in Item. For the
 * itemId -1 placeholder it hides the whole All node; otherwise it calls Draw. OnClickBtn reads the
 * same Item and also ignores -1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodsFightPrizePropItem : HotUpdate.UIExtern.LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Set by SetData and read by OnClickBtn to pick the item for the detail popup.
        /// </summary>
        public ItemEntity Item;

        private HotUpdate.UI.BaseView win;

        public PrizePropItemComponent component;

        public GodsFightPrizePropItem(HotUpdate.UI.BaseView window)
        {
            win = window;
        }

        public override void Initialize(HotUpdate.UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new PrizePropItemComponent(transform);
            component.prizeIcon.OnClickEvent = OnClickBtn;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            if (data != null)
            {
                Item = data as ItemEntity;
                // All is reactivated first because a reused cell may still be hidden from an
                // earlier -1 entry.
                GameObjectUtil.SetActive(component.all, true);
                if (Item.itemId == -1)
                {
                    GameObjectUtil.SetActive(component.all, false);
                    return;
                }

                Draw();
            }
        }

        private void OnClickBtn()
        {
            if (Item.itemId != -1)
            {
                TipsUtils.OpenCommonItemPop(Item.itemId, null);

            }
        }

        /// <summary>
        /// The icon comes from itemBaseDB.icon and the frame from its quality. The marker depends
        /// on item type. Actor-item and card types show actor_Qua with a quality sprite. Pet items
        /// show quaTxt with a level sprite from the PetDB row named by the item's petId. Every
        /// other type hides quaTxt.
        /// </summary>
        private void Draw()
        {
            // set avatorImg

            win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon,component.prizeIcon.GetComponent<Image>(), null);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), component.quaBg.GetComponent<Image>(), null);
            //set act Qua

            GameObjectUtil.SetActive(component.actor_Qua.gameObject, Item.itemBaseDB.itemType== ItemType.AddActorItem);
            if (Item == null)
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, false);
                return;
            }
            else if (Item.itemBaseDB.itemType == ItemType.AddActorItem
|| Item.itemBaseDB.itemType == ItemType.Card)//转生
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
                GameObjectUtil.SetActive(component.actor_Qua, true);
                component.actor_Qua.text = UIConfigure.GetSpriteByQua(Item.itemBaseDB.quality);
            }
            else if (Item.itemBaseDB.itemType == ItemType.PetItem)// 觉转
            {
                // Pet items are cast to PetUpgradeItemDB to reach petId. If no PetDB row is found,
                // the method returns before the count and the HD image are updated.
                PetDB petDB = DB.Get<PetDB>((Item.itemBaseDB as PetUpgradeItemDB).petId);
                if (petDB == null)
                {
                    return;
                }
                GameObjectUtil.SetActive(component.quaTxt, true);
                GameObjectUtil.SetActive(component.actor_Qua, false);
                component.quaTxt.text = UIConfigure.NumToSprite(petDB.jieLevel, Item.itemBaseDB.quality);
            }
            else
            {
                GameObjectUtil.SetActive(component.quaTxt, false);
            }
            // A count of 0 leaves the label empty. For example, count 3 shows "3" and count 0
            // shows "".
            if (Item.count == 0)
            {
                component.prizeNum.text = "";
            }
            else
            {
                component.prizeNum.text = Item.count.ToString();
            }
            // The HD image is hidden whenever Draw reaches this point.
            GameObjectUtil.SetActive(component.hD, false);
        }
    }
}
