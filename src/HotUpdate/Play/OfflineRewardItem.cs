/*
 * Drives one cell of the offline-reward list. Initialize caches the cell's background, icon and
 * count children, and SetData fills them from a CommonItemData using the item's base record for
 * icon and quality frame.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class OfflineRewardItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text numTxt;
        private Image ItemBg;
        private S3Button itemIcon;
        private BaseView win;

        public OfflineRewardItem(BaseView uiview) { win = uiview; }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform _transform)
        {
            transform = _transform;
            ItemBg = transform.Find("IconItemBg").GetComponent<Image>();
            itemIcon = transform.Find("prize_img").GetComponent<S3Button>();
            numTxt = transform.Find("Num_Txt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            CommonItemData prizeItemData = data as CommonItemData;
            var itemId = prizeItemData.Id;
            // Texture loads go through the owning view and are skipped when that view is null; the
            // count text is still set.
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon, itemIcon.image);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).quality), ItemBg);
            // The count comes from BigNum, formatted with the argument 2.
            numTxt.text = prizeItemData.BigNum.ToString(2);
        }

        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }
    }
}
