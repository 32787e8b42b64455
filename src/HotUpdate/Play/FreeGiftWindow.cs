/*
 * Shows the free gift groups, one special entry at the bottom, and a countdown to the end of the
 * day. On show the window stretches to its parent, sets its title, and shows or hides the
 * remove-ad button from the player's privilege flags. It then renders the list and special entry,
 * starts the day countdown and requests fresh info, and the info reply event re-renders
 * everything. Claim events for the special id refresh only the bottom entry; any other id
 * refreshes every visible group. Two separate one-second timers drive the day countdown and the
 * special cooldown, and OnHide clears both.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FreeGiftWindow: UIView
    {
        private FreeGiftComponent component;
        /// <summary>
        /// Seconds left in the current day, lowered by OnTimerUpdate.
        /// </summary>
        private int countDown;
        /// <summary>
        /// Seconds left on the special entry's cooldown, lowered by OnSpecailTimer.
        /// </summary>
        private long specialCountDown;
        private LoopScrollCellList groupList;

        public FreeGiftWindow()
        {
            LoadViewPrefab("FreeGift/FreeGift.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            component = new FreeGiftComponent(Transform);
            groupList = component.scrollView.GetComponent<LoopScrollCellList>();
            groupList.SetItemLogicDelegate(() =>
            {
                // Each group cell gets this window as its view, and the group passes it on to its
                // gift cells for texture loading.
                return new FreeGiftGroupItem(this);
            });
            BtnBind();
        }

        private void BtnBind()
        {
            component.adBtn.OnClickEvent = () =>
            {
                // The ad popup opens only when system 14 is open; otherwise a tip for that system
                // is shown instead.
                if (!Singleton<SystemOpener>.Ins.IsOpened(14, false))
                {
                    TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(14));
                    return;
                }
                Singleton<WindowManager>.Ins.Open<ShopAdvertPopWindow>(UIRootType.PopUI);
            };

            component.bottomBtn.OnClickEvent= () =>                                                        
            {
                // The bottom button claims the special entry whatever state it is showing.
                ManagedSingleton<FreeGiftData>.Ins.GetAward(ManagedSingleton<FreeGiftData>.Ins.specialId);
            };
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the window's rect fill its parent's anchor area.
            this.RectTransform.offsetMin = Vector2.zero;
            this.RectTransform.offsetMax = Vector2.zero;
            SetTitle();
            ShopPrivilegeActive();
            RefreshView();
            SetCountDown();
        }

        private void SetTitle()
        {
            // The title takes its name from the first entrance tab row whose SystemId is GIFT. If
            // no row matches, the title is left as it was.
            var targets = DB.GetAll<FreeEntranceTabDB>();
            foreach (var target in targets)
            {
                if (target.Value.SystemId == (int)SystemId.GIFT)
                {
                    component.title.text = Singleton<Lang>.Ins.DBGet(target.Value.name);
                    break;
                }
            }
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Sets the shared isRefreshList flag on close; the cooldown timers also write this
            // flag when they reach zero.
            ManagedSingleton<FreeGiftData>.Ins.isRefreshList = true;
            groupList.Clear(true);
            Timer.Clear(OnTimerUpdate);
            Timer.Clear(OnSpecailTimer);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.removeAdTxt.text = Singleton<Lang>.Ins.Get("去除广告");
            // titleTxt is blanked while title carries the window heading.
            component.titleTxt.text = "";
            component.bottomTxt.text = Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
            component.title.text = Singleton<Lang>.Ins.Get("免费奖励");
        }
        private void RefreshView()
        {
            RefreshList();
            RefreshSpecialView();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnFreeGiftInfoGetOK, RefreshView);
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnFreeGiftPrizeGetOK, RefreshFreeGiftItem);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_PrivilegeActive, ShopPrivilegeActive);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MonthCard_PrivilegeActiveOk, ShopPrivilegeActive);
            // A daily reset calls SetCountDown again, which restarts the day countdown and
            // requests info again.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, SetCountDown);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnFreeGiftInfoGetOK, RefreshView);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnFreeGiftPrizeGetOK, RefreshFreeGiftItem);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_PrivilegeActive, ShopPrivilegeActive);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MonthCard_PrivilegeActiveOk, ShopPrivilegeActive);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, SetCountDown);
        }

        private void ShopPrivilegeActive()
        {
            // The remove-ad button shows only when the player has none of the three ad privileges.
            GameObjectUtil.SetActive(component.adBtn, !GlobalModule.SelfData.AdvPrivilege 
                && !GlobalModule.SelfData.NvShenPrivilege && !GlobalModule.SelfData.MonthCardAdvPrivilege);
        }

        public void RefreshFreeGiftItem(object itemId)
        {
            // itemId must be a boxed int.
            if ((int)itemId == ManagedSingleton<FreeGiftData>.Ins.specialId)
            {
                RefreshSpecialView();
                return;
            }
            var cells = groupList.GetAllChildCellItemDelegate();
            // Every visible cell is cast to FreeGiftGroupItem, and each one re-renders all of its
            // nested gift cells.
            foreach (var cell in cells)
            {
                (cell as FreeGiftGroupItem).Refresh();
            }
        }

        private void RefreshSpecialView()
        {
            // Relies on info for specialId existing and having a currency prize, and shows only
            // the first currency pair.
            var infodata = ManagedSingleton<FreeGiftData>.Ins.GetInfo(ManagedSingleton<FreeGiftData>.Ins.specialId);
            KeyValuePair<int, BigInt> Currency = infodata.Db.PRIZE_CurrencyStruct.First();
            component.numTxt.text = Currency.Value.ToString(2, false);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(Currency.Key).icon, component.icon);
            bool prizeSpecialRed = ManagedSingleton<FreeGiftData>.Ins.CheckSpecialRed();
            GameObjectUtil.SetActive(component.hD, prizeSpecialRed);

            // Same state choice as in FreeGiftItem, but it uses the special red-dot check and the
            // OnSpecailTimer timer.
            var canPrize = infodata.PrizeCount < infodata.Db.directCount;
            var prizeFinish = infodata.PrizeCount >= infodata.Db.count;
            if (infodata.Db.count == 0)
            {
                component.prizeTxt.text = Singleton<Lang>.Ins.Get("免费");
                if (!prizeSpecialRed)
                {
                    SetSpecialCD(infodata.ServerCd);
                    return;
                }
                SetSpecialState(canPrize ? 1 : 2);
                Timer.Clear(OnSpecailTimer);
                return;
            }       
            // For example, count 5 and PrizeCount 2 show the free text followed by 3/5.
            component.prizeTxt.text = Singleton<Lang>.Ins.Get("免费") + (infodata.Db.count - infodata.PrizeCount).ToString() + "/" + infodata.Db.count.ToString();
            if (!prizeSpecialRed)
            {
                if (prizeFinish)
                {
                    SetSpecialState(4);
                    return;
                }
                SetSpecialCD(infodata.ServerCd);
                return;
            }
            SetSpecialState(canPrize ? 1 : 2);
            Timer.Clear(OnSpecailTimer);
        }

        private void SetSpecialCD(long cd)
        {
            // Milliseconds to whole seconds, as in FreeGiftItem. For example, 61999 ms left gives
            // 61.
            specialCountDown = (cd - Singleton<ServerTime>.Ins.Time) / 1000;
            component.prizeTimeTxt.text = TimeUtil.TransTimeSecondIntToString(specialCountDown);
            Timer.Loop(1f, OnSpecailTimer);
            SetSpecialState(3);
        }

        /// <summary>
        /// Unlike FreeGiftItem's version, this one does not move the prize label.
        /// </summary>
        private void SetSpecialState(int state)
        {
            // state 1 直接可领取  2 广告  3 冷却时间  4 领取完成
            if (state == 1 || state == 2)
            {
                GameObjectUtil.SetActive(component.specialAd, state == 2);
                GameObjectUtil.SetActive(component.mask, false);
                GameObjectUtil.SetActive(component.finish, false);
                GameObjectUtil.SetActive(component.prizeTime, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.specialAd, state == 3);
                GameObjectUtil.SetActive(component.prizeTime, state == 3);
                GameObjectUtil.SetActive(component.mask, true);
                GameObjectUtil.SetActive(component.finish, state == 4);
            }
        }

        private void SetCountDown()
        {
            // Seconds until the day ends; for example, 3600 starts the display at one hour.
            countDown = TimeUtil.GetDayRemainSecond();
            component.timeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown);
            // The request's reply raises OnFreeGiftInfoGetOK, which calls RefreshView.
            BaseRequester<FreeGiftRequester>.Ins.FreeGiftInfoGet();
            Timer.Loop(1f, OnTimerUpdate);
        }
        private void OnTimerUpdate()
        {
            countDown--;
            component.timeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown);
            // At zero the day countdown stops at 00:00:00 and sets isRefreshList; a later
            // DailyReset_Hero event restarts it through SetCountDown.
            if (countDown <= 0)
            {
                component.timeTxt.text = "00:00:00";
                ManagedSingleton<FreeGiftData>.Ins.isRefreshList = true;
                Timer.Clear(OnTimerUpdate);
            }
        }
        private void OnSpecailTimer()
        {
            specialCountDown--;
            component.prizeTimeTxt.text = TimeUtil.TransTimeSecondIntToString(specialCountDown);
            // At zero the special countdown stops at 00:00:00 and clears isRefreshList; the
            // entry's state stays unchanged until a refresh event arrives.
            if (specialCountDown <= 0)
            {
                component.prizeTimeTxt.text = "00:00:00";
                ManagedSingleton<FreeGiftData>.Ins.isRefreshList = false;
                Timer.Clear(OnSpecailTimer);
            }
        }

        private void RefreshList()
        {
            // Each group info from FreeGiftData becomes the data of one FreeGiftGroupItem cell.
            var list = ManagedSingleton<FreeGiftData>.Ins.GetGroupInfoList();
            groupList.SetDataList(list);
        }
    }
}
