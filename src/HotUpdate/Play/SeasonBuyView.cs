/*
 * Shows a purchase panel for one of two season-permit offers and starts the payment. SwitchView
 * receives the offer type (0 or 1) as its data, stores it and calls InitData. InitData fetches the
 * buy info from SeasonPermitData and fills the top bar and buy button for that type, the shared
 * tip lines and four reward slots. A buy click stores the clicked offer's info in curInfo and
 * opens the voucher popup, whose continue callback calls SDKHandler.Pay. While the view is
 * registered, a buy-success event closes it and a config-update event reruns InitData with the
 * stored type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;

namespace HotUpdate.Play
{
    public class SeasonBuyView : UIView
    {
        private SeasonBuyComponent component;
        /// <summary>
        /// The three tip Text fields in display order; InitData fills them from a rule description
        /// and hides the parent of any tip that has no line.
        /// </summary>
        private List<Text> lstTip;
        /// <summary>
        /// Offer type from SwitchView, 0 or 1; InitData reads it again when the config-update event
        /// fires.
        /// </summary>
        private int type;
        /// <summary>
        /// Info of the offer last clicked, kept so OnBuyContinue can read it after the voucher
        /// popup returns.
        /// </summary>
        private SeasonPermitBuyInfo curInfo;

        public SeasonBuyView() : base()
        {
            LoadViewPrefab("SeasonPermit/SeasonBuy.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SeasonBuyComponent(this.Transform);
            component.closeBtn.OnClickEvent = Close;
            // Each button passes its own offer index, so a click buys offer 0 or 1 regardless of
            // the stored type.
            component.buy1_Btn.OnClickEvent = () =>
            {
                OnClickBuy(0);
            };
            component.buy2_Btn.OnClickEvent = () =>
            {
                OnClickBuy(1);
            };

            lstTip = new List<Text>()
            {
              component. tip1_Txt,
              component. tip2_Txt,
              component. tip3_Txt,
            };
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch is paired with a removal in OnUnRegister that uses the same handler.
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Season_Buy_Success, Close);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Season_Buy_Cfg_Update, OnBuyCfgUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Season_Buy_Success, Close);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Season_Buy_Cfg_Update, OnBuyCfgUpdate);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // Zeroing both offsets stretches the view to fill its parent before the base switch
            // shows it.
            RectTransform.offsetMax = new Vector2(0, 0);
            RectTransform.offsetMin = new Vector2(0, 0);
            base.SwitchView(systemId, data);
            // Without data, the stored type and the shown content stay as they were.
            if (data != null)
            {
                // Data must be a boxed int; any other type throws on the unbox.
                type = (int)data;
                InitData();
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void InitData()
        {
            var info = ManagedSingleton<SeasonPermitData>.Ins.GetBuyInfo(type);
            // Missing info logs an error and closes the view instead of filling it.
            if (info == null)
            {
                LogUtil.LogError("出问题了，没有获取到购买信息");
                Close();
                return;
            }

            if (type == 0)
            {
                component.ImageAdd_TxtT.text = info.AddExp.ToString();
                component.prize_Txt.text = "￥" + info.Rmb.ToString();

                // Rule description 15 holds the tips for offer 0 and 16 those for offer 1. The
                // localized text is split on the literal two-character marker "/n", so two pieces
                // show the first two tips and hide the third.
                var tips = Lang.Ins.DBGet(DB.Get<RuleDescribeDB>(15).describe).Split("/n");
                for (int i = 0; i < lstTip.Count; i++)
                {
                    GameObjectUtil.SetActive(lstTip[i].transform.parent, i < tips.Length);
                    if (i < tips.Length) lstTip[i].text = tips[i];
                }

                // ClientParams[0] is the top bar tip and [1] the buy description; entries [2] and
                // [4] feed the reward slots below.
                component.tip_Txt.text = info.ClientParams[0];
                component.title_Txt.text = info.Name;
                component.buyDes_Txt.text = info.ClientParams[1];
            }
            else if (type == 1)
            {
                component.ImageAdd_TxtT.text = info.AddExp.ToString();
                component.Buy2_BtnPrize_TxtT.text = "￥" + info.Rmb.ToString();

                var tips = Lang.Ins.DBGet(DB.Get<RuleDescribeDB>(16).describe).Split("/n");
                for (int i = 0; i < lstTip.Count; i++)
                {
                    GameObjectUtil.SetActive(lstTip[i].transform.parent, i < tips.Length);
                    if (i < tips.Length) lstTip[i].text = tips[i];
                }

                component.TopBar2Tip_TxtT.text = info.ClientParams[0];
                component.TopBar2Title_TxtT.text = info.Name;
                component.Buy2_BtnBuyDes_TxtT.text = info.ClientParams[1];
            }

            // 显示角色名字 和 角色数量
            {
                // ClientParams[2] splits on ';' into "icon=x,y" entries and ClientParams[4] into
                // "name,count" entries. Both need at least four entries, one per child of content.
                // For example, "a=10,-5" loads icon a at (10, -5), and "Hero,0" shows Hero with an
                // empty count.
                var lstStr1 = info.ClientParams[2].Split(';');
                var lstStr2 = info.ClientParams[4].Split(';');
                for (int i = 0; i < 4; i++)
                {
                    var item1 = lstStr1[i].Split("=");
                    var item2 = item1[1].Split(',');
                    var item3 = lstStr2[i].Split(',');

                    // 名字 和 数量
                    var t = component.content.transform.GetChild(i);
                    t.Find("Name_Txt").GetComponent<Text>().text = item3[0];
                    var t2 = t.Find("Num_Txt");
                    // Num_Txt is optional in a slot, and a count of "0" clears its text.
                    if (t2 != null) t2.GetComponent<Text>().text = item3[1].Equals("0") ? string.Empty : item3[1];

                    // 角色头像
                    var ima = t.Find("ItemIcon_Ima").GetComponent<Image>();
                    LoadTex2dAndSetNative(UIAssetDefine.AtLoadSeasonPermit + item1[0], ima);
                    // 角色头像位置
                    ima.GetComponent<RectTransform>().anchoredPosition = new Vector2(float.Parse(item2[0]), float.Parse(item2[1]));
                }
            }

            // Only the bar and the button of the current type stay active.
            GameObjectUtil.SetActive(component.topBar1, type == 0);
            GameObjectUtil.SetActive(component.topBar2, type == 1);
            GameObjectUtil.SetActive(component.buy1_Btn, type == 0);
            GameObjectUtil.SetActive(component.buy2_Btn, type == 1);

            component.add_Txt.text = "+" + info.AddExp.ToString();
            // Both texts end up as "+" and Rmb times rmb2VipExp, replacing what earlier lines
            // wrote; Rmb 30 at a rate of 10 shows "+300".
            component.ImageAdd_TxtT.text = "+" + (info.Rmb * GlobalModule.rmb2VipExp).ToString();
            component.add_Txt.text = "+" + (info.Rmb * GlobalModule.rmb2VipExp).ToString();

            // Logs the offer with last argument 1 when it is shown; OnBuyContinue logs the same
            // fields with 2.
            Singleton<BackstageModule>.Ins.Goodslog(2, info.Id, info.Name, info.Rmb, 1);
        }

        /// <summary>
        /// 点击购买
        /// </summary>
        /// <param name="type"></param>
        private void OnClickBuy(int type)
        {
            // The parameter hides the field, so the looked-up info follows the clicked button, not
            // the stored type.
            curInfo = ManagedSingleton<SeasonPermitData>.Ins.GetBuyInfo(type);

            //内购
            TipsUtils.OpenVoucherPopWindow(2, curInfo.Id, curInfo.Rmb, 0, OnBuyContinue);
        }

        private void OnBuyContinue()
        {
            // When Pay returns false, a BuyLiveness request is sent with the stored type; the
            // goods log is written in both cases.
            if (!SDKHandler.Pay(curInfo.Rmb, 2, curInfo.Id, "", curInfo.Name))
            {
                BaseRequester<DebugRequester>.Ins.BuyLiveness(this.type);
            }
            Singleton<BackstageModule>.Ins.Goodslog(2, curInfo.Id, curInfo.Name, curInfo.Rmb, 2);
        }

        private void OnBuyCfgUpdate(object d)
        {
            this.InitData();
        }
    }
}
