/*
 * Drives a main-screen shop entry that gathers commodities of one pop-up type, shows their count,
 * cycles through their icons and opens the matching shop pop-up on click. AddCommodityInfo feeds a
 * list kept sorted by end time. The first entry fixes shopPopType and starts a one-second
 * countdown, and a second entry starts a three-second flip between icons. Entries leave when their
 * time limit ends or a purchase reaches its limit, and, for the VIP type, when the player's VIP
 * level reaches the entry's requirement. The item closes once the list is empty. Show registers
 * the event handlers, and Close clears the timers, the list and the handlers.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopSystemItem : BaseSystemItem
    {
        ShopSystemItemComponent component;

        public override Transform transform {
            get {
                return this.component.mTransform;
            }
        }
        
        private List<CommodityInfo> list = new List<CommodityInfo>();

        private BaseView view;

        public int shopPopType;

        /// <summary>
        /// Seconds between icon flips once two or more commodities are listed.
        /// </summary>
        private float interval = 3;

        public override Transform root => component.mTransform;

        public ShopSystemItem(BaseView view, GameObject go)
        {
            this.view = view;
            priority = 2;
            iconRegion = 0;
            component = new ShopSystemItemComponent(go.transform);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public void Register()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.VIP_ChangeLevel, OnVipLvChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        public void UnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.VIP_ChangeLevel, OnVipLvChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);

        }

        public override void Show()
        {
            base.Show();
            GameObjectUtil.SetActive(component.mTransform, true);
            Register();
        }

        public override void Close()
        {
            base.Close();
            GameObjectUtil.SetActive(component.mTransform, false);
            Timer.Clear(SetTimeTxt);
            Timer.Clear(OnOverTurn);
            list.Clear();
            UnRegister();
        }

        public override void OnChangeLanguage()
        {
        }

        public void AddCommodityInfo(CommodityInfo info)
        {
            list.Add(info);
            // Sorting by endTime keeps list[0] as the commodity that ends first; for example, end
            // times 500 and 200 are ordered as 200, 500.
            list.Sort((a, b) => a.endTime.CompareTo(b.endTime));
            component.hdCount.text = list.Count.ToString();
            // Only the first commodity sets the pop-up type, icon and countdown; later ones just
            // raise the count.
            if (list.Count == 1)
            {
                shopPopType = info.config.shopPopType;
                LoadIcon(list[0]);
                SetTimeTxt();
                Timer.Loop(1, SetTimeTxt);
                SetActive(true);
            }

            // The flip loop starts once, when the second commodity arrives; a third or later
            // commodity only lengthens the cycle.
            if (list.Count == 2) Timer.Loop(interval, OnOverTurn);
        }

        private int overTurnIdx;
        
        private void OnOverTurn()
        {
            // Rotates to 90° on Y so the icon is edge-on, swaps the content, jumps to -90° and
            // turns back to 0°. This gives a card flip lasting 0.4 s in total.
            component.mTransform.DOLocalRotate(new Vector3(0, 90, 0), .2f).OnComplete(() =>
            {
                LoadIcon(list[overTurnIdx % list.Count]);
                component.mTransform.localRotation = Quaternion.Euler(0, -90, 0);
                component.mTransform.DOLocalRotate(new Vector3(0, 0, 0), .2f);
                SetTimeTxt();
            });
            // The index grows before the tween completes, so the swap reads the new value. With
            // three items, the first flip shows list[1], then list[2], then list[0].
            overTurnIdx++;
        }

        private void LoadIcon(CommodityInfo info)
        {
            // Type 4 shows the head of the actor tied to the commodity instead of an atlas icon.
            if(shopPopType == 4)
            {
                var actor = ManagedSingleton<ActorData>.Ins.GetActorByActorId(GetActorId(info.config));
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actor.db.headIcon, component.icon);
            }
            else
            {
                component.icon.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(info.config.icon);
                component.icon.SetNativeSize();
            }
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(info.config.proto.GoodsName);
        }

        private int GetActorId(CommodityConfig config)
        {
            // Follows BuyShop conditions from commodity to commodity until an Actor condition
            // supplies the id; any other condition returns 1001.
            if(config.conditionType == BuyConditionType.Actor)
            {
                return config.conditionParams;
            }
            else if(config.conditionType == BuyConditionType.BuyShop)
            {
                var config1 = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(config.conditionParams);
                return GetActorId(config1);
            }
            return 1001;
        }

        private void SetTimeTxt()
        {
            if (list.Count > 0)
            {
                // Uses the same index formula as the flip, so the time shown belongs to the icon
                // being displayed.
                var info = list[overTurnIdx % list.Count];
                var min = TimeUtil.GetDateMs(info.endTime);
                var max = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
                var showTime = min - max;
                component.time_Txt.text = TimeUtil.GetDayString(showTime);
                // An expired entry is dropped after its time has been written; the next tick shows
                // whichever entry the index then selects.
                if (info.IsLimitEnd)
                {
                    list.Remove(info);
                    component.hdCount.text = list.Count.ToString();

                }
            }

            if (list.Count == 0) Close();
        }

        private void OnClick()
        {
            switch (shopPopType)
            {
                case 1://金砖
                    Singleton<WindowManager>.Ins.Open<ShopGoldBoundPopWindow>(UIRootType.PopUI);
                    break;
                case 2://觉醒
                    Singleton<WindowManager>.Ins.Open<ShopAwakenPopWindow>(UIRootType.PopUI);
                    break;
                case 3://萌新
                    Singleton<WindowManager>.Ins.Open<ShopNewbiePopWindow>(UIRootType.PopUI);
                    break;
                case 4://角色
                    Singleton<WindowManager>.Ins.Open<ShopActorPopWindow>(UIRootType.PopUI);
                    break;
                case 5://vip
                    Singleton<WindowManager>.Ins.Open<ShopVipPopWindow>(UIRootType.PopUI);
                    break;
                case 6://购买等级
                    Singleton<WindowManager>.Ins.Open<ShopLevelPopWindow>(UIRootType.PopUI);
                    break;
                case 7://银翼
                    Singleton<WindowManager>.Ins.Open<ShopSilverPopWindow>(UIRootType.PopUI);
                    break;
                case 8://通用
                    Singleton<WindowManager>.Ins.Open<ShopCommonPopWindow>(UIRootType.PopUI);
                    break;
            }
        }

        private void OnCommodityBuyOk(object data)
        {
            var info = ManagedSingleton<ShopData>.Ins.GetCommodityInfoById((int)data);

            // data is the bought commodity's id. The entry is removed only if it is in this list,
            // has a purchase limit, and its recorded purchases have reached limitCount, for
            // example one purchase against a limitCount of 1.
            if (info.config.shopPopType == shopPopType && list.Contains(info)
                && info.config.limitType != 0 &&
                info.historyProto != null && info.historyProto.Count >= info.config.limitCount)
            {
                list.Remove(info);
                // With one entry left there is nothing to flip between, so the flip loop stops.
                if(list.Count == 1)
                {
                    Timer.Clear(OnOverTurn);
                }
                if (list.Count == 0) Close();
                component.hdCount.text = list.Count.ToString();
            }
        }

        private void OnVipLvChange()
        {
            if(shopPopType == 5)
            {
                // Walking backwards keeps RemoveAt from skipping the element that slides into the
                // freed index.
                for(int i = list.Count - 1; i >= 0;i--)
                {
                    if (GlobalModule.SelfData.Vip >= list[i].config.vipLimitLv)
                    {
                        // Each satisfied entry also removes the queued VIP shop pop-up from the
                        // window queue.
                        Singleton<QueueWindowModule>.Ins.RemoveQueueWindow<ShopVipPopWindow>();
                        list.RemoveAt(i);
                        component.hdCount.text = list.Count.ToString();
                    }
                }
                if (list.Count == 0) Close();
            }
        }
    }
}
