/*
 * A popup selling a permanent card. OnInited builds the component and wires close, mask and buy.
 * It keeps the BagPropItem child as a template and wraps each existing content child as a reward
 * cell. SwitchView asks MonthCardData for GetInfo(1) and, when found, fills the title, description
 * lines, one-off currency prize, daily reward cells and price, then logs a Showed event. Buy opens
 * a voucher popup with OnBuyContinue as its continuation and closes. OnBuyContinue starts an SDK
 * payment, sends a direct Active request when Pay returns false, and logs StartPay.
 */
using AOT;
using HotUpdate.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


namespace HotUpdate.Play {
    public class FastkillPrivelegePopWindow : DoWindow {
        FastkillPrivelegePopComponent component;
        CommodityInfo commodity;        
        MonthCardInfo info;
        GameObject RewardPerfab;
        /// <summary>
        /// Reward cells are reused between shows. The list grows when more rewards arrive and is
        /// never shrunk.
        /// </summary>
        List<FastKillRewardItem> RewardList = new List<FastKillRewardItem>();
        public FastkillPrivelegePopWindow() {
            LoadViewPrefab("FastkillPrivelege/FastkillPrivelegePop.prefab");
        }

        protected override void OnInited() {
            base.OnInited();
            component = new FastkillPrivelegePopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.costBtn.OnClickEvent = OnCommodityBuy;
            component.mask.OnClickEvent = Close;
            
            // The template for new reward cells. It is also a child of content, so InitReward
            // wraps it too.
            RewardPerfab = component.content.transform.Find("BagPropItem").gameObject;
            InitReward();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("秒杀卡（永久）");
            component.ContentPanelText3T.text = Lang.Ins.Get("购买立得:");
            component.ContentPanelText4T.text = Lang.Ins.Get("每日可获得:");
        }
        protected override void OnShow()
        {
            base.OnShow();
        }
        public override void SwitchView(int systemId, object data = null){
            base.SwitchView(systemId, data);
            info = ManagedSingleton<MonthCardData>.Ins.GetInfo(1);
            // With no info nothing is filled; OnCommodityBuy also returns early on a null info.
            if (info != null) {
                LoadPackData();
            }
        }
        void LoadPackData() {
            component.titleTxt.text = Lang.Ins.DBGet(info.Db.name);
            // The privilege text is split on '_'. Only the first entry containing "购买" is removed,
            // and the loop stops there.
            List<string> descList = Lang.Ins.DBGet(info.Db.Privilege).Split('_').ToList();
            for(int i = 0; i < descList.Count; i++) {
                if(descList[i].Contains("购买")) {
                    descList.RemoveAt(i);
                    break;
                }
            }
            // One line is written per child of txtcontent. descList must still have at least that
            // many entries after the removal, or indexing throws; 4 children need 4 entries.
            int cnt = component.txtcontent.transform.childCount;
            for(int i = 0; i < cnt; ++i) {
                component.txtcontent.transform.GetChild(i).GetComponent<Text>().text = descList[i];
            }
            if(info.Db.PRIZE_CurrencyStruct != null) {
                GameObjectUtil.SetActive(component.ContentPanelText3T, true);
                // Only the first entry of the currency struct supplies the icon and amount.
                int key = info.Db.PRIZE_CurrencyStruct.First().Key;
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(key).icon, component.currencyIcon.GetComponent<Image>());
                component.num.text = info.Db.PRIZE_CurrencyStruct.First().Value.ToString(2);
            }
             else
            {
                GameObjectUtil.SetActive(component.ContentPanelText3T, false);
            }
            // The daily label and the reward container are shown or hidden together.
            if(info.Db.DAILYPRIZE_ItemStruct != null) {
                GameObjectUtil.SetActive(component.ContentPanelText4T, true);
                GameObjectUtil.SetActive(component.content, true);
            } else {
                GameObjectUtil.SetActive(component.ContentPanelText4T, false);
                GameObjectUtil.SetActive(component.content, false);
            }
            ShowReward();
            // Price text is a localized currency sign followed by the card's rmb value.
            component.costBtnTxt.text = Lang.Ins.Get("￥") + info.Db.rmb;
            // Logs that the goods were shown. OnBuyContinue logs the same goods with the StartPay
            // state.
            BackstageModule.Ins.Goodslog((int)GlobalDefine.UmEvent.EntranceBuy, info.Id, info.Db.name, info.Db.rmb, (int)GlobalDefine.UmGoodState.Showed);
        }

        void InitReward()
        {
            int count = component.content.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform tf = component.content.transform.GetChild(i);
                RewardList.Add(new FastKillRewardItem(tf, this));
            }
        }

        void ShowReward()
        {
            // Every cell is hidden first, so cells beyond the current reward count stay hidden.
            foreach(var e in RewardList) {
                GameObjectUtil.SetActive(e.Transform, false);
            }
            int count = info.DailyRewardList.Count;
            for (int i = 0; i < count; i++)
            {
                // Clones the template when there are more rewards than cells. Two cells and five
                // rewards give three clones, which are kept for later shows.
                if (RewardList.Count <= i)
                {
                    GameObject cloneObj = GameObject.Instantiate(RewardPerfab, component.content.transform);
                    RewardList.Add(new FastKillRewardItem(cloneObj.transform, this));
                }
                GameObjectUtil.SetActive(RewardList[i].Transform, true);
                RewardList[i].SetData(info.DailyRewardList[i]);
            }
        }
        void OnCommodityBuy() {
            if (info == null) {
                return;
            }
            // The voucher popup gets OnBuyContinue as its continuation. This window closes right
            // away, and OnBuyContinue later reads the info field it left set.
            TipsUtils.OpenVoucherPopWindow((int)GlobalDefine.UmEvent.EntranceBuy, info.Id, info.Db.rmb, 0, OnBuyContinue);
            Close();
        }
        void OnBuyContinue() {
            // When Pay returns false, the card is activated through MonthCardRequester instead.
            // StartPay is logged either way.
            if (!SDKHandler.Pay(info.Db.rmb, (int)GlobalDefine.UmEvent.EntranceBuy, info.Id, "", info.Db.name))
            {
                MonthCardRequester.Ins.Active(info.Id);
            }
            BackstageModule.Ins.Goodslog((int)GlobalDefine.UmEvent.EntranceBuy, info.Id, info.Db.name, info.Db.rmb , (int)GlobalDefine.UmGoodState.StartPay);
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
            // The pop area is the ContentPanel rect.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
