/*
 * Shows one limited-time offer as a toggle in a group, with its icon and a countdown refreshed by
 * a looping timer. Turning the toggle on reports the offer through the select callback. When the
 * offer's time runs out, or a purchase ends its limit, the remove callback receives it. SetData
 * starts the timer and the event watch, and Clear stops both.
 */
using DG.Tweening;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using System;

using UnityEngine;
using UnityEngine.Events;

namespace HotUpdate.Play
{
    // 商店限购物品
    public class ShopLimitItem
    {
        private ShopLimitItemComponent component;
        private ToggleEX toggleEX;
        private CommodityInfo info;
        private BaseView view;
        private Action<CommodityInfo> removeAc;
        public ShopLimitItem(BaseView view, Transform transform, ToggleGroupEX toggleGroup, Action<CommodityInfo> selectAc, Action<CommodityInfo> removeAc)
        {
            this.view = view;
            this.removeAc = removeAc;
            component = new ShopLimitItemComponent (transform);
            toggleEX = component.mTransform.GetComponent<ToggleEX>();
            toggleEX.group = toggleGroup;
            // The listener reads the info field at click time, so it reports whichever offer
            // SetData set last; switching off is ignored.
            UnityAction<bool> onToggleAction = delegate (bool isOn) 
            {
                if (isOn)
                {
                    selectAc(info);
                }
            };
            toggleEX.onValueChanged.AddListener(onToggleAction);
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
            if (!isActive)
            {
                // Turning the toggle off when hidden keeps a hidden item from remaining the
                // group's selection.
                toggleEX.isOn = false;
            }
        }

        public void SetSelected()
        {
            toggleEX.isOn = true;
        }

        public void Clear()
        {
            Timer.Clear(OnTimeCd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        public  void SetData(CommodityInfo info)
        {
            this.info = info;
            if (info.config.shopPopType == ShopPopType.VipPop)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadHead + DB.Get<ActorDB>(GetActorId(this.info.config)).headIcon, component.icon);
            }
            else
            {
                component.icon.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(info.config.icon);
                component.icon.SetNativeSize();
            }
            // Draws the countdown at once, then Timer.Loop repeats it with interval 1 until
            // OnTimeCd or Clear removes it.
            OnTimeCd();
            Timer.Loop(1, OnTimeCd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        /// <summary>
        /// Follows BuyShop conditions through each referenced commodity's config until an Actor
        /// condition gives the actor id. Any other condition type falls back to the fixed id.
        /// </summary>
        private int GetActorId(CommodityConfig config)
        {
            if (config.conditionType == BuyConditionType.Actor)
            {
                return config.conditionParams;
            }
            else if (config.conditionType == BuyConditionType.BuyShop)
            {
                CommodityConfig tmpConfig = ManagedSingleton<ShopData>.Ins.GetCommodityConfigById(config.conditionParams);
                return GetActorId(tmpConfig);
            }
            return 1001;
        }

        private void OnCommodityBuyOk(object data)
        {
            // Ignores the event data and checks this offer's own IsLimitEnd, so every watching
            // limit item re-checks on any successful buy.
            if (info.IsLimitEnd)
            {
                SetActive(false);
                removeAc?.Invoke(info);
            }
        }

        private void OnTimeCd()
        {
            // An expired offer stops its timer and is handed to removeAc; its text is not updated.
            if (info.endTime <= Singleton<ServerTime>.Ins.Time)
            {
                Timer.Clear(OnTimeCd);
                removeAc?.Invoke(info);
                return;
            }
            // Despite its name, this holds the end date. Both times pass through the same
            // converter, so their difference is the remaining span.
            DateTime startTime = TimeUtil.GetDateMs(info.endTime);
            DateTime now = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            TimeSpan ts = startTime - now;
            component.timeTxt.text = TimeUtil.GetDayString(ts);
        }
    }
}
