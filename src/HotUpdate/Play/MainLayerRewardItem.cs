/*
 * A scroll-list cell that shows one reward item for the MainLayerReward window. Initialize caches
 * the cell's button, icon and count text and binds the click. SetData fills them from a
 * CommonItemData, and a click opens the common item popup for the id that SetData stored.
 */
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate;
using HotUpdate.UIExtern;



namespace HotUpdate.Play
{
    public class MainLayerRewardItem : LoopScrollCellItemDelegate
    {
        RankRewardItemComponent component;
        MainLayerReward win;

        S3Button rewardItem;
        Image rewardIcon;
        Text rewardNum;
        int id;
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            rewardItem = trans.GetComponent<S3Button>();
            rewardIcon = trans.Find("rewardIcon").GetComponent<Image>();
            rewardNum = trans.Find("rewardNum").GetComponent<Text>();
            // SetData calls through win with ?., so when this lookup gives null, neither texture
            // is loaded but the count text is still set.
            win = Singleton<WindowManager>.Ins.Get<MainLayerReward>();
            rewardItem.OnClickEvent = OpenCurr;
        }

        public override void SetData(object data)
        {
            CommonItemData itemData = data as CommonItemData;
            // Kept for OpenCurr, so a click shows the item most recently passed to SetData.
            id = itemData.Id;
            int _id = itemData.Id;
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(_id).icon, rewardIcon);
            // The cell's own button image becomes the quality frame, picked from the item's
            // quality through UIConfigure.
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(_id).quality), rewardItem.image);
            rewardNum.text = itemData.GetNumStr();
        }

        void OpenCurr()
        {
            TipsUtils.OpenCommonItemPop(id);
        }

    }
}
