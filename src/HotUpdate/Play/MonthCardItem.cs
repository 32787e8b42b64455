/*
 * Drives one card row in a recycling scroll list by binding a MonthCardInfo to the widgets found
 * by MonthCardItemComponent. SetData stores the card and its type, then calls RefreshCom, which
 * sets the title, colors, icons, price, active state, countdown and privilege lines, then calls
 * RefreshDailyReward for the reward slots. Card events also call RefreshCom, but it ignores any
 * payload that does not match this row's type, so only the matching row redraws. While the card is
 * owned, a one-second timer keeps the remaining-time text current until the card expires or the
 * row is cleared. Clicks go to MonthCardRequester for the free and daily prizes, or through a
 * voucher popup and SDKHandler.Pay for a purchase.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MonthCardItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Widget lookup built in Initialize; every other method reads it, so Initialize has to run
        /// first.
        /// </summary>
        private MonthCardItemComponent component;
        /// <summary>
        /// Owning view, used to load textures into this row's images.
        /// </summary>
        private BaseView view;
        /// <summary>
        /// Card bound by SetData; RefreshCom, RefreshTimer and the click handlers read it.
        /// </summary>
        private MonthCardInfo info;
        /// <summary>
        /// Card type from info.Db.type. RefreshCom compares event payloads with it, and it is used
        /// minus one as the row index into MonthCardData's color and icon tables, so type 1 reads
        /// row 0.
        /// </summary>
        private int type;
        /// <summary>
        /// Reused by RefreshTimer on every tick instead of building a new StringBuilder each
        /// second.
        /// </summary>
        readonly StringBuilder timerStr = new StringBuilder();
        /// <summary>
        /// Prefab privilege text that serves as the template for extra privilege lines; it is also
        /// entry 0 of PrivilegeList.
        /// </summary>
        private GameObject privilegeText;
        private Color color1 = new Color(0.6784314f, 0.345098f, 0.8980392f, 1f);
        private Color color2 = new Color(0.7921569f, 0.3372549f, 0.1803922f, 1);
        private Color color3 = new Color(0.7450981f, 0.4f, 0.8588235f, 1);
        private Color color4 = new Color(0.9568627f, 0.4823529f, 0.282353f, 1);
        /// <summary>
        /// Pool of privilege lines. RefreshCom grows it on demand, and between refreshes entries
        /// are hidden rather than destroyed.
        /// </summary>
        private List<GameObject> PrivilegeList = new List<GameObject>();
        /// <summary>
        /// Quality effects spawned by RefreshDailyReward; they are released before each redraw and
        /// on destroy.
        /// </summary>
        private List<Effect> effectList = new List<Effect>();

        public MonthCardItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new MonthCardItemComponent(transform);
            var btns = component.rewardGroup.GetAllChild();
            for (var i = 0; i < btns.Count; i++)
            {
                // Copies the loop variable so each click lambda keeps its own slot index instead
                // of sharing the final value of i.
                var index = i;
                btns[i].GetComponent<S3Button>().OnClickEvent = () => { OnClickGetReward(index); };
            }
            component.buyBtn.OnClickEvent = OnClickBuyBtn;
            component.freeBtn.OnClickEvent = OnClickFreeGet;
            // The prefab text becomes the first pooled line, so the pool starts with one entry.
            privilegeText = component.privilege_Txt.gameObject;
            PrivilegeList.Add(privilegeText);
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // All three events call RefreshCom, which casts the payload to int and redraws only if
            // it equals this row's type.
            EventModule.Ins.WatchEvent(EventId.MonthCard_ExpireTimeChange,RefreshCom);
            EventModule.Ins.WatchEvent(EventId.MonthCard_RewardStatusChange,RefreshCom);
            EventModule.Ins.WatchEvent(EventId.MonthCard_ActiveOk,RefreshCom);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister(); 
            // Removes the same handlers that OnRegister added.
            EventModule.Ins.RemoveEvent(EventId.MonthCard_ExpireTimeChange,RefreshCom);
            EventModule.Ins.RemoveEvent(EventId.MonthCard_RewardStatusChange,RefreshCom);
            EventModule.Ins.RemoveEvent(EventId.MonthCard_ActiveOk,RefreshCom);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ReleaseEffect();
            // Starts at 1 because entry 0 is the prefab's own text; only the clones added by
            // RefreshCom are destroyed here.
            for (var i = 1; i < PrivilegeList.Count; i++)
            {
                Object.Destroy(PrivilegeList[i]);
            }
            PrivilegeList.Clear();
        }
        
        public override void OnClear()
        {
            base.OnClear();
            // Stops the countdown so a cleared row no longer writes to timeTxt.
            Timer.Clear(RefreshTimer);
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as MonthCardInfo;
            type = info.Db.type;
            // Passes the row's own type so RefreshCom's type check lets the redraw through.
            RefreshCom(type);
            if (!info.HasBuy)
            {
                // An unbought card is logged with last argument 1; OnBuyContinue logs the same
                // card with 2.
                Singleton<BackstageModule>.Ins.Goodslog(1,info.Id,info.Db.name,info.Db.rmb,1);
            }
        }

        private void RefreshCom(object data)
        {
            // A null payload or a type other than this row's returns early and leaves the row
            // unchanged.
            if (data == null)
            {
                return;
            }
            var t = (int)data;
            if (type != t)
            {
                return;
            }
            // A price of 0 shows the free button and a positive price shows the buy button; a
            // negative price shows neither.
            GameObjectUtil.SetActive(component.freeBtn.gameObject, info.Db.rmb == 0);
            GameObjectUtil.SetActive(component.buyBtn.gameObject, info.Db.rmb > 0);
            // An owned, unexpired card greys out the free button; in every other state the button
            // is reset to its default look.
            if (info.HasBuy && !info.IsExpire)
            {
                component.freeBtn.SetGray(true);
            }
            else
            {
                component.freeBtn.SetDefault();
            }
            
            StringBuilder strb=new StringBuilder();
            // Splits the localized name at '(' and puts the part after the first '(' in a size-30
            // tag, so 'A(B)' becomes 'A<size=30>(B)</size>'. Only the first two pieces are kept.
            if (Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(')?.Length >1)
            {
                strb.Append(Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(')[0]);
                strb.Append("<size=30>(");
                strb.Append(Singleton<Lang>.Ins.DBGet(info.Db.name).Split('(')[1]);
                strb.Append("</size>");
            }
            else
            {
                strb.Append(Singleton<Lang>.Ins.DBGet(info.Db.name)); 
            }
            
            component.title_Txt.text = strb.ToString();
            // TextColorList is indexed [type - 1, column]. Column 0 colors the title outline, and
            // column 1 colors the daily text and the reward count.
            component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[type - 1, 0]));
            component.daily_Txt.text = Singleton<Lang>.Ins.Get("每日可获得");
            component.daily_Txt.color = ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[type - 1, 1]);
            component.instance_txt.text = Singleton<Lang>.Ins.Get("购买立得：");
            component.active_Txt.text = info.HasBuy && !info.IsExpire ? Singleton<Lang>.Ins.Get("已激活") : Singleton<Lang>.Ins.Get("未激活");
            component.freeTxt.text = info.HasBuy && !info.IsExpire ? Singleton<Lang>.Ins.Get("已领取") : Singleton<Lang>.Ins.Get("免费");
            // Both price labels show the same value after a currency sign; for example, rmb 30
            // gives '￥30'.
            component.prizeTxt.text = component.prize2Txt.text = string.Format("￥{0}", info.Db.rmb);
            component.renewTxt.text = Singleton<Lang>.Ins.Get("立即续费");
            // Only the first buy reward is shown, so BuyRewardList needs at least one entry.
            component.reward_Txt.text = info.BuyRewardList[0].GetNumStr();
            component.reward_Txt.color = ColorUtil.HexToColor(ManagedSingleton<MonthCardData>.Ins.TextColorList[type - 1, 1]);
            component.discount_Txt.text = string.Format("+{0}", info.Db.PRIZE_vip_exp);
            var bDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.BuyRewardList[0].Id);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + bDb.icon, component.reward_Ima);
            // The background name caps the type at 4, so a type-6 card loads
            // framebg_shangdian_yuekadi4.png.
            view.LoadTex2dAndSetNative($"{UIAssetDefine.AtLoadShop}framebg_shangdian_yuekadi{(type > 4 ? 4 : type)}.png", component.mTransform.GetComponent<Image>());
            // DianIconList column 0 gives the dot beside the instant reward and the privilege
            // lines; column 1 gives the separate dot.
            view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[type - 1,0] , component.instance_Dot);
            view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[type - 1,0] , component.Privilege_TxtDotI);
            view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[type - 1,1] , component.dot);
            // The renew group shows only while the card is owned and unexpired, and prizeTxt shows
            // in every other case, so exactly one of the two is visible.
            GameObjectUtil.SetActive(component.renewGroup, info.HasBuy && !info.IsExpire);
            component.prizeTxt.SetActive(!info.HasBuy || info.IsExpire);
            // The time row shows for any owned card, even an expired one; RefreshTimer hides it
            // when it sees the card has expired.
            component.time.SetActive(info.HasBuy);
            if (info.HasBuy)
            {
                // Clears any running countdown first so repeated refreshes do not stack several
                // one-second loops.
                Timer.Clear(RefreshTimer);
                switch (info.Db.expireDay)
                {
                    // expireDay -1 gets a fixed localized label and no countdown, and it hides
                    // both buttons, overriding the visibility set above.
                    case -1:
                        component.timeTxt.text = Singleton<Lang>.Ins.Get("永久");
                        Timer.Clear(RefreshTimer);
                        GameObjectUtil.SetActive(component.buyBtn.gameObject, false);
                        GameObjectUtil.SetActive(component.freeBtn.gameObject, false);
                        break;
                    default:
                        // Draws once right away, then every second, so the text is correct before
                        // the first tick.
                        RefreshTimer();
                        Timer.Loop(1,RefreshTimer);
                        break;
                }
            }

            // Hides every pooled line first. The loop below shows only as many lines as
            // info.PrivilegeList has, so leftover lines from a longer card stay hidden.
            foreach (var go in PrivilegeList)
            {
                GameObjectUtil.SetActive(go, false);
            }
            for (var i = 0; i < info.PrivilegeList.Count; i++)
            {
                // When the card has more lines than the pool, the template is cloned under
                // privilege_Grp. For example, 3 privileges and a pool of 1 adds two clones, each
                // with the type's dot icon.
                if (i >= PrivilegeList.Count)
                {
                    var go=Object.Instantiate(privilegeText, component.privilege_Grp.transform);
                    view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + ManagedSingleton<MonthCardData>.Ins.DianIconList[type - 1,0] , go.GetComponentInChildren<Image>());
                    PrivilegeList.Add(go);
                }
                PrivilegeList[i].SetActive(true);
                PrivilegeList[i].GetComponent<Text>().text = info.PrivilegeList[i];
            }
            RefreshDailyReward();
        }

        public void RefreshDailyReward()
        {
            // Releases the previous quality effects so repeated redraws do not pile them up.
            ReleaseEffect();
            var btns = component.rewardGroup.GetAllChild();
            for (var i=0;i< btns.Count; i++)
            {
                // Slots past the end of DailyRewardList are hidden.
                if (i >= info.DailyRewardList.Count)
                {
                    GameObjectUtil.SetActive(btns[i], false);
                    continue;
                }

                var item = info.DailyRewardList[i];
                // A new wrapper is built for each slot on every refresh rather than cached.
                var prizeGroup = new MonthCardPrizeComponent(btns[i].transform);
                prizeGroup.count_Txt.text = item.GetNumStr();
                var bDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(item.Id);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + bDb.icon, prizeGroup.icon);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaSquareImg(bDb.quality), prizeGroup.mTransform.GetComponent<Image>());
                GameObjectUtil.SetActive(btns[i], true);
                // The mask covers the reward when it is not owned, expired or already claimed. The
                // tick shows only when it is owned, live and claimed, and hD only when it is
                // owned, live and unclaimed. So an owned, live, unclaimed card shows hD and no
                // mask.
                prizeGroup.mask.SetActive(!info.HasBuy||info.IsExpire||(info.HasBuy&&info.HasGetPrize));
                prizeGroup.tick.SetActive(info.HasBuy&&!info.IsExpire&&info.HasGetPrize);
                prizeGroup.hD.SetActive(info.HasBuy&&!info.IsExpire&&!info.HasGetPrize);
                // Quality 3 and above gets a background effect, scaled to 0.71 and moved to the
                // first sibling so it draws behind the slot's other children.
                if (bDb.quality >= 3)
                {
                    var effect = EffectUtils.PlayEffecting(UIConfigure.GetItemBgEffectByQuality(bDb.quality), prizeGroup.mTransform, Vector3.zero,effect =>
                    {
                        effect.EffTrans.localScale=Vector3.one*0.71f;
                        effect.EffTrans.SetAsFirstSibling();
                    });
                    effectList.Add(effect);
                }
            }
        }
        /// <summary>
        /// Writes the time left until info.ExpireTime as optional days followed by HH:mm:ss. For
        /// example, 1 day, 2 h, 5 min and 9 s gives the localized day text and then '02:05:09'.
        /// </summary>
        private void RefreshTimer()
        {
            var Date = TimeUtil.GetDateMs(info.ExpireTime);
            // Once the card has expired, the timer stops itself and hides the time row.
            if (info.IsExpire)
            {
                Timer.Clear(RefreshTimer);
                component.time.SetActive(false);
                return;
            }
            
            // Both times are turned into dates by TimeUtil.GetDateMs before the subtraction.
            var timeSpan=Date.Subtract(TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time));
            timerStr.Clear();

            if (timeSpan.Days > 0)
            {
                timerStr.Append(Singleton<Lang>.Ins.Get("{0}天", timeSpan.Days));
            }
             
            // Values 0 to 9 get a leading zero; other values are appended as they are.
            if (timeSpan.Hours >= 0 && timeSpan.Hours < 10)
            {
                timerStr.Append("0" + timeSpan.Hours.ToString());
            }
            else
            {
                timerStr.Append(timeSpan.Hours);
            }
            timerStr.Append(":");
            if (timeSpan.Minutes >= 0 && timeSpan.Minutes < 10)
            {
                timerStr.Append("0" + timeSpan.Minutes.ToString());
            }
            else
            {
                timerStr.Append(timeSpan.Minutes);
            }
            
            timerStr.Append(":");
            if (timeSpan.Seconds >= 0 && timeSpan.Seconds < 10)
            {
                timerStr.Append("0" + timeSpan.Seconds.ToString());
            }
            else
            {
                timerStr.Append(timeSpan.Seconds);
            }
            
            component.timeTxt.text = timerStr.ToString();
        }
        
        /// <summary>
        /// Releases each non-null effect, then empties the list.
        /// </summary>
        private void ReleaseEffect()
        {
            for (var i = 0; i < effectList.Count; i++)
            {
                if (effectList[i] != null)
                {
                    effectList[i].Release();
                    effectList[i] = null;
                }
            }
            effectList.Clear();
        }
        private void OnClickBuyBtn()
        {
            // Opens the voucher popup for this card; OnBuyContinue runs as its continuation.
            TipsUtils.OpenVoucherPopWindow((int)BuyType.MONTH_CARD,info.Id, info.Db.rmb,0,OnBuyContinue);
        }

        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the card is activated through MonthCardRequester
            // instead. In both cases the step is logged with last argument 2.
            if (!SDKHandler.Pay(info.Db.rmb, (int)BuyType.MONTH_CARD, info.Id, "", info.Db.name))
            {
                MonthCardRequester.Ins.Active(info.Id);
            }
            Singleton<BackstageModule>.Ins.Goodslog(1,info.Id,info.Db.name,info.Db.rmb,2);
        }
        
        private void OnClickFreeGet()
        {
            MonthCardRequester.Ins.FreePrizeGet(info.Id);
        }
        private void OnClickGetReward(int index)
        {
            // Not owned or already claimed only opens the reward's item popup. Expired shows a
            // tip. Otherwise the daily prize is requested by card type.
            if (info==null || !info.HasBuy || info.HasGetPrize)
            {
                TipsUtils.OpenCommonItemPop(info.DailyRewardList[index].Id);
                return;
            }
            if (info.IsExpire)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("周卡或月卡已过期，无法领取"));
                return;
            }
            MonthCardRequester.Ins.DailyPrizeGet(info.Db.type);
        }
    }
}
