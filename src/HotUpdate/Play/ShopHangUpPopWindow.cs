/*
 * Offers the gold month card as a free claim. OnShow reads the card's info from MonthCardData,
 * falling back to a default MonthCardInfo of the gold type. LoadPackData then fills the title,
 * colours, purchase reward, a pooled list of privilege lines and the daily reward slots. Pressing
 * the button requests the free prize, sets the ad-free setting and closes the window. The window
 * also closes when a MonthCard_ActiveOk event reports this card's type, and every hide calls
 * GameStateModule's next enter-game trigger logic.
 */
using System.Collections.Generic;
using System.Text;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopHangUpPopWindow : DoWindow
    {
        ShopHangUpPopComponent component;
        //对应月卡type对应表 1:金月卡 2:白月卡 3:钻石体验特价礼包
        const int monthCardType = (int)MonthCardType.Gold;
        /// <summary>
        /// Card data, fetched again on every show.
        /// </summary>
        MonthCardInfo info;

        GameObject privilegeText;
        /// <summary>
        /// Pool of privilege text lines. Its first element is the prefab's privilege_Txt object,
        /// added in OnInited, which serves as the clone template.
        /// </summary>
        List<GameObject> PrivilegeList = new List<GameObject>();
        public ShopHangUpPopWindow()
        {
            LoadViewPrefab("Shop/ShopHangUpPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopHangUpPopComponent(Transform);

            component.costBtn.OnClickEvent = OnCommodityBuy;

            privilegeText = component.privilege_Txt.gameObject;
            PrivilegeList.Add(privilegeText);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.daily_Txt.text = Lang.Ins.Get("每日可获得");
            component.instance_txt.text = Lang.Ins.Get("购买立得：");
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Runs on every hide of this window.
            GameStateModule.Ins.NextEnterGameTriggerLogic();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.MonthCard_ActiveOk, OnMonthCardActive);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.MonthCard_ActiveOk, OnMonthCardActive);
        }

        protected override void OnShow()
        {
            base.OnShow();
            info = MonthCardData.Ins.GetInfo((int)MonthCardType.Gold);
            //获取不到数据用默认值
            if (info == null)
                info = new MonthCardInfo((int)MonthCardType.Gold);

            LoadPackData();
        }

        void LoadPackData()
        {
            StringBuilder titleTxt = new StringBuilder();
            // A localized name containing '(' is split. The part before the bracket stays as is,
            // and the part after is wrapped with the bracket in a size-30 rich-text tag, so
            // "Card(30 days)" becomes "Card<size=30>(30 days)</size>". Text after a second '(' is
            // dropped.
            if (Lang.Ins.DBGet(info.Db.name).Split('(').Length > 1)//只有金月卡文本有特殊处理
            {
                titleTxt.Append(Lang.Ins.DBGet(info.Db.name).Split('(')[0]);
                titleTxt.Append($"<size=30>(");
                titleTxt.Append(Lang.Ins.DBGet(info.Db.name).Split('(')[1]);
                titleTxt.Append($"</size>");
            }
            else
            {
                titleTxt.Append(Lang.Ins.DBGet(info.Db.name));
            }

            component.title_Txt.text = titleTxt.ToString();
            // Row 0 of TextColorList gives the title outline colour in column 0 and the body text
            // colour in column 1.
            component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(MonthCardData.Ins.TextColorList[0, 0]));
            component.daily_Txt.color = ColorUtil.HexToColor(MonthCardData.Ins.TextColorList[0, 1]);

            // Only the first purchase reward is shown, as count and icon.
            component.reward_Txt.text = info.BuyRewardList[0].GetNumStr();
            component.reward_Txt.color = ColorUtil.HexToColor(MonthCardData.Ins.TextColorList[0, 1]);

            var item = BagData.Ins.GetItemBaseDB(info.BuyRewardList[0].Id);
            LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.reward_Ima, null);
            // Row 0 of DianIconList: column 0 feeds the small bullet dots and column 1 the dot
            // image.
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + MonthCardData.Ins.DianIconList[0, 0], component.instance_Dot);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + MonthCardData.Ins.DianIconList[0, 0], component.Privilege_TxtDotI);
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + MonthCardData.Ins.DianIconList[0, 1], component.dot);

            // All pooled lines are hidden first, so lines left over from a longer list stay
            // hidden.
            foreach (var obj in PrivilegeList)
            {
                GameObjectUtil.SetActive(obj, false);
            }
            for (int i = 0; i < info.PrivilegeList.Count; i++)
            {
                if (i >= PrivilegeList.Count)
                {
                    // New lines clone the template and get the bullet sprite loaded onto their
                    // first child Image.
                    GameObject go = GameObject.Instantiate(privilegeText, component.privilege_Grp.transform);
                    LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + MonthCardData.Ins.DianIconList[0, 0], go.GetComponentInChildren<Image>());
                    PrivilegeList.Add(go);
                }
                PrivilegeList[i].SetActive(true);
                PrivilegeList[i].GetComponent<Text>().text = info.PrivilegeList[i];
            }

            RefreshDailyReward();

            // Both labels are fixed texts: a free-claim button caption and a zero-price label in
            // place of a VIP exp amount.
            component.costBtnTxt.text = Lang.Ins.Get("免费领取");

            component.expValue.text = Lang.Ins.Get("0元秒杀");

            // Logs the card's id, db name and rmb value, with 1 as the final argument as in the
            // shop windows.
            BackstageModule.Ins.Goodslog(1, info.Id, info.Db.name, info.Db.rmb, 1);
        }

        public void RefreshDailyReward()
        {
            //物品
            var childList = component.rewardGroup.GetAllChild();
            // Slots are rewardGroup's children. Slots beyond the reward count are hidden, and
            // rewards beyond the slot count are not shown. Each slot needs a "Count_Txt" child
            // with a Text, an "Icon" child with an Image, and its own Image, which takes the
            // quality frame.
            for (int i = 0; i < childList.Count; i++)
            {
                if (i >= info.DailyRewardList.Count)//超出的物品数量，隐藏
                {
                    GameObjectUtil.SetActive(childList[i], false);
                    continue;
                }

                var commonData = info.DailyRewardList[i];
                var countTxt = childList[i].transform.Find("Count_Txt").GetComponent<Text>();
                var iconIma = childList[i].transform.Find("Icon").GetComponent<Image>();
                var quaIma = childList[i].transform.GetComponent<Image>();
                countTxt.text = commonData.GetNumStr();
                var item = BagData.Ins.GetItemBaseDB(commonData.Id);
                LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, iconIma, null);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.quality), quaIma, null);
                GameObjectUtil.SetActive(childList[i], true);
            }
        }

        void OnCommodityBuy()
        {
            // Writes the ad-free setting locally and closes right after sending the request,
            // without waiting for a response.
            BaseRequester<MonthCardRequester>.Ins.FreePrizeGet(info.Id);
            SettingData.Ins.Set(SettingType.IsAdFree, 1);
            Close();
        }

        void OnMonthCardActive(object data)
        {
            // The event data is unboxed as an int card type, and only this card's type closes the
            // window.
            if ((int)data == info.Db.type)
            {
                Close();
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
