/*
 * Full-screen shop window with a strip of eight tabs, each tagged in InitToggle with a system id
 * that decides which shop sub-view opens inside component.container. SwitchView runs each time the
 * window is shown. It refreshes lock state and currency counters, then forces a tab switch through
 * OnChildSwitch. OnChildSwitch records the tab, slides the tab strip, and opens or closes the
 * matching sub-view through ViewManager. RefreshSystemOpen and the HD registration loops also read
 * the ids stored in each tab's data, so InitToggle must run in OnInited before any of them. Event
 * handlers keep the currency counters current and close the window when another main view is
 * chosen.
 */
using Proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using DG.Tweening;
using Google.Protobuf.Collections;

namespace HotUpdate.Play
{
    public class ShopMainWindow : DoWindow
    {
        /// <summary>
        /// 打开时传的页签下标（与 InitToggle 里各页签的顺序一致）
        /// </summary>
        public enum TabType
        {
            RECOMMEND = 0,
            GIFT_PACK = 1,
            MONTH_CARD = 2,
            /// <summary>
            /// CURRENCY is 4 because index 3 holds the daily/weekly tab (data 84), which has no
            /// entry here. Each value must equal its tab's position, since SwitchView indexes
            /// childs with it directly.
            /// </summary>
            CURRENCY = 4,
        }

        private ShopMainComponent component;
        /// <summary>
        /// Holds the eight tabs. childs[i].data is the system id set in InitToggle and is read back
        /// as an int everywhere else.
        /// </summary>
        private SliderToggleGroupEX labelToggleGroup;

        /// <summary>
        /// Set by SwitchView so the next OnChildSwitch call skips its same-tab guard; that call
        /// clears it again.
        /// </summary>
        private bool refresh;
        /// <summary>
        /// Records which strip scroll position is applied: 0 for x=0, 3 for x=-282.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// Index of the tab last switched on; SwitchView reopens it when no index is passed.
        /// </summary>
        private int currentIndex = 0;
        public int visibleCount = 5;

        public ShopMainWindow() : base()
        {
            LoadViewPrefab("Shop/ShopMain.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // These run on every show so lock icons and counters reflect changes made while the
            // window was hidden.
            RefreshSystemOpen();
            LoadCurrency();

            // Without this flag, reopening on the same tab as last time would hit the early return
            // in OnChildSwitch, and the sub-view would not open again.
            refresh = true;

            int index;
            if (data != null)
            {
                // data is a tab index (see TabType). For example, TabType.CURRENCY (4) selects
                // childs[4], whose data 85 opens ShopCurrencyView.
                index = (int)data;
                OnChildSwitch(index, true, labelToggleGroup.childs[index].data);
            }
            else
            {
                // A currentIndex of -1 falls back to the first tab.
                index = currentIndex == -1 ? 0 : currentIndex;
                OnChildSwitch(index, true, labelToggleGroup.childs[index].data);
            }          

            // Marks the toggle on so the tab strip shows the selection already applied above.
            labelToggleGroup.childs[index].isOn = true;

        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;

            // component binds the prefab's children and must exist before InitToggle reads
            // labelBtn_ToggleGroup from it.
            component = new ShopMainComponent(Transform);
            component.helpBtn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop(27, null); };
            InitToggle();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);

            ImageAdapter.AdaptScreen(component.topBg);
        }

        public override bool LoadedCheck()
        {
            // Returns false while the system entry for id 14 exists and its GameObject is active;
            // a missing entry counts as loaded.
            BaseSystemItem item = Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(14);
            if (item != null && item.transform.gameObject.activeSelf) return false;
            return true;
        }

        protected override void DoClose()
        {
            // Tabs are switched off before the base close runs; the isOn=false path of
            // OnChildSwitch is the one that closes each sub-view.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            base.DoClose();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Both watches are removed in OnUnRegister with the same handlers, so the pairs must
            // stay in step.
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Each tab's HD child is registered under the HD id derived from its system id. System
            // 83 uses the multi-registration form, which also needs the object again when released
            // in OnUnRegisterHD.
            for (int i=0; i<labelToggleGroup.childs.Count;i++)
            {
                var HDobj = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                int systemId = (int)labelToggleGroup.childs[i].data;
                if (systemId == 83)
                {
                    Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(systemId), HDobj);
                }
                else
                {
                    Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(systemId), HDobj);
                }

            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                
                int systemId = (int)labelToggleGroup.childs[i].data;
                if (systemId == 83)
                {
                    var HDobj = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                    Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(systemId), HDobj);
                }
                else
                {
                    // Other tabs release by HD id alone, so only system 83 looks the HD object up
                    // again.
                    Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data));
                }

            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Texts are resolved through Lang by their source key each time the fixed language is
            // applied.
            component.title.text = Singleton<Lang>.Ins.Get("商店");
            component.txt.text = Singleton<Lang>.Ins.Get("推荐");
            component.ToggleEX2TxtT.text = Singleton<Lang>.Ins.Get("礼包");
            component.ToggleEX3TxtT.text = Singleton<Lang>.Ins.Get("特权卡");
            component.ToggleEX4TxtT.text = Singleton<Lang>.Ins.Get("每日/每周");
            component.ToggleEX5TxtT.text = Singleton<Lang>.Ins.Get("货币");
            component.ToggleEX6TxtT.text = Singleton<Lang>.Ins.Get("代金券");
            component.ToggleEX7TxtT.text = Singleton<Lang>.Ins.Get("钻石商店");
            component.ToggleEX8TxtT.text = Singleton<Lang>.Ins.Get("材料商店");
        }

        private void InitToggle()
        {
            // The group reports each switch to OnChildSwitch with the tab index, its on state and
            // its data.
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // This order maps tab index to system id: 0→81, 1→82, 2→83, 3→84, 4→85, 5→161, 6→162,
            // 7→163. OnChildSwitch, TabType and the HD loops all rely on it.
            labelToggleGroup.childs[0].data = 81;
            labelToggleGroup.childs[1].data = 82;
            labelToggleGroup.childs[2].data = 83;
            labelToggleGroup.childs[3].data = 84;
            labelToggleGroup.childs[4].data = 85;
            labelToggleGroup.childs[5].data = 161;
            labelToggleGroup.childs[6].data = 162;
            labelToggleGroup.childs[7].data = 163;



        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // systemId is declared inside the loop, so each tip closure keeps its own tab's
                // id. Locked tabs show Lock_Ima and get that tip callback.
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool bOpened = Singleton<SystemOpener>.Ins.IsOpened(systemId);
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !bOpened);
                labelToggleGroup.childs[i].ToggleStateChange(bOpened, true, () => { TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId)); });
            }
        }

        private void LoadCurrency()
        {
            // Item 1's icon and count fill the first counter and item 24's fill the voucher
            // counter; clicking either opens that item's popup.
            this.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.currencyIcon);
            component.currencyCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
            component.currency.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(1); };

            this.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(24).icon, component.voucherIcon);
            component.voucherCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
            component.voucher.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(24); };

            // The voucher counter is hidden while the voucher balance is 0 or less;
            // OnCurrencyChange repeats the same check.
            GameObjectUtil.SetActive(component.voucher, ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher) > 0);
        }
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Tabs without data are ignored.
            if (d == null) return;
            int systemId = (int)d;
            // Reselecting the current tab does nothing unless SwitchView set refresh. Switch-off
            // calls always pass this guard.
            if (index == currentIndex && isOn && refresh == false) return;
            refresh = false;
            if (isOn)
            {
                currentIndex = index;
                // Slides the tab strip over 0.3 s: tab 2 brings it back to x=0 and tab 4 moves it
                // to x=-282. startIndex keeps the same tween from restarting. For example, going
                // from tab 0 to tab 4 changes startIndex from 0 to 3 and moves the strip to -282.
                if (startIndex != 0 && (index == 2 || index == 3))
                {
                    startIndex = 0;
                    component.content.transform.DOLocalMoveX(0, 0.3f);
                }
                if (startIndex != 3 && (index == 4 || index == 3))
                {
                    startIndex = 3;
                    component.content.transform.DOLocalMoveX(-282, 0.3f);
                }
            }

            // Each system id opens its sub-view when switched on and closes it when switched off.
            // Ids 161, 162 and 163 share ShopExtensionView and differ only in the ShopType passed.
            switch (systemId)
            {                
                case 81:
                    OnOpenShopRecommend(isOn);
                    break;
                case 82:
                    OnOpenShopGiftPack(isOn);
                    break;
                case 83:
                    OnOpenShopMonthlyCard(isOn);
                    break;
                case 84:
                    OnOpenShopDaily(isOn);
                    break;
                case 85:
                    OnOpenShopCurrency(isOn);
                    break;
                case 161:
                    OnOpenShopExtension(isOn, ShopType.Voucher);
                    break;
                case 162:
                    OnOpenShopExtension(isOn, ShopType.GoldBound);
                    break;
                case 163:
                    OnOpenShopExtension(isOn, ShopType.Material);
                    break;
                default:
                    break;
            }
        }

        private void OnOpenShopRecommend(bool succ)
        {
            if (succ)
            {

                // Sub-views are parented to component.container under this window's RootType.
                Singleton<ViewManager>.Ins.Open<ShopRecommendView>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ShopRecommendView>();
            }
        }

        private void OnOpenShopGiftPack(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<ShopGiftPackView>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ShopGiftPackView>();
            }
        }

        private void OnOpenShopMonthlyCard(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<MonthCardView>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MonthCardView>();
            }
        }

        private void OnOpenShopDaily(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<ShopDailyView>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ShopDailyView>();
            }
        }

        private void OnOpenShopCurrency(bool succ)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<ShopCurrencyView>(RootType, component.container.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<ShopCurrencyView>();
            }
        }

        private void OnOpenShopExtension(bool succ, ShopType shopType)
        {
            if (succ)
            {
                Singleton<ViewManager>.Ins.Open<ShopExtensionView>(RootType, component.container.transform, shopType);
            }
            else
            {
                // Closing is by view type, so the extension view is closed whichever ShopType it
                // is showing.
                Singleton<ViewManager>.Ins.Close<ShopExtensionView>();
            }
        }

        private void OnViewChange(object data)
        {
            // data is the system id of the chosen main view.
            int systemId = (int)data;
            // Choosing id 14 keeps this window open.
            if (systemId == 14) return;
            // Any id except -1 clears CloseAC before Close; with -1 it is left set.
            if (systemId != -1) CloseAC = null;

            // When EntranceModule has data, id 14 is removed from its open views before the window
            // closes.
            ManagedSingleton<EntranceModule>.Ins.Data?.RemoveOpenView(14);
            Close();
        }

        private void OnCurrencyChange(object data)
        {
            // Only gold-bound and voucher changes touch this window; other types fall through the
            // switch untouched.
            CurrencyType type = (CurrencyType)data;
            switch (type)
            {
                case CurrencyType.GoldBound:
                    // The gold-bound counter is read by item id 1, matching LoadCurrency.
                    component.currencyCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
                    break;
                case CurrencyType.Voucher:
                    component.voucherCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
                    GameObjectUtil.SetActive(component.voucher, ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher) > 0);
                    break;
            }
        }
    }
}
