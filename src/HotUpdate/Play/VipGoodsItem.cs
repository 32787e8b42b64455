/*
 * One reward slot for the VIP level selected in the owning VIPPrivilegeView. SetData takes a
 * CommonItemData, registers a highlight using that level's HD id, loads the icon and quality frame
 * through the view, and shows the count text. The claimed mask and tick follow VipData.GetVipState
 * for the selected level; they are refreshed on SetData and on each VIP_GetVipStatu event while
 * registered. A click sends the level reward request unless the player's VIP level is below the
 * selected one.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class VipGoodsItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private UIView win;
        private S3Button bgImg;
        private Image IconImg;
        private Image HD;
        private Image MaskImg;
        private Text numTxt;

        private int prizeItemId;
        private int prizeItemNum;
        /// <summary>
        /// The highlight id from the last SetData that had data. OnUnRegister releases it with the
        /// same object.
        /// </summary>
        private long hdid;
        private Image GouImg;
        public VipGoodsItem(UIView basewin)
        {
            win = basewin;

        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;

            bgImg = this.transform.Find("bgImg").GetComponent<S3Button>();
            bgImg.OnClickEvent = OnClickEvent;
            IconImg = this.transform.Find("GoosIcon").GetComponent<Image>();
            MaskImg = this.transform.Find("MaskImg").GetComponent<Image>();
            GouImg = this.transform.Find("GouImg").GetComponent<Image>();
            HD = this.transform.Find("HD").GetComponent<Image>();
            numTxt = this.transform.Find("text").GetComponent<Text>();
            GameObjectUtil.SetActive(MaskImg, false);
            GameObjectUtil.SetActive(GouImg, false);
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_GetVipStatu, OnUpDataStatu);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HDManager>.Ins.ReleaseMultHD(hdid, HD.gameObject);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.VIP_GetVipStatu, OnUpDataStatu);
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            CommonItemData data = info as CommonItemData;
            // Anything other than CommonItemData, including null, skips the item part but still
            // refreshes the claimed state.
            if (data is not null)
            {
                hdid = ManagedSingleton<VipData>.Ins.GetVipLvHDId(((VIPPrivilegeView)win).zsVipLv);
                Singleton<HDManager>.Ins.RegisterMultHD(hdid, HD.gameObject);
                prizeItemId = data.Id;
                // A zero count is stored as 5. The label itself comes from GetNumStr.
                prizeItemNum = data.IntNum == 0 ? 5 : data.IntNum;
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemId).icon, IconImg);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeItemId).quality), bgImg.image);
                numTxt.text = data.GetNumStr();
            }
            OnUpDataStatu();

        }

        private void OnUpDataStatu()
        {
            // The mask and tick share one state: both show when VipData returns true for the
            // selected level.
            GameObjectUtil.SetActive(MaskImg, ManagedSingleton<VipData>.Ins.GetVipState(((VIPPrivilegeView)win).zsVipLv));
            GameObjectUtil.SetActive(GouImg, ManagedSingleton<VipData>.Ins.GetVipState(((VIPPrivilegeView)win).zsVipLv));
        }

        private void OnClickEvent()
        {

            // With selected level 5 and player level 3, the tip shows and nothing is sent. Equal
            // levels may claim.
            if (((VIPPrivilegeView)win).zsVipLv > GlobalModule.SelfData.Vip)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("VIP等级不足，无法领取"));
                return;
            }
            BaseRequester<VipRequester>.Ins.OnGetVipReward(((VIPPrivilegeView)win).zsVipLv);

        }

    }
}
