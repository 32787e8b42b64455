/*
 * Lists cards of type 4 and above in the same recycling list setup as MonthCardView, reusing
 * MonthCardItem for each row. A top bar shows a title and the GoldBound and Voucher balances.
 * SwitchView reloads the balance icons, texts and click handlers, and a View_CurrencyChange event
 * updates only the text of the currency that changed. The list is refilled from MonthCardData each
 * time the view shows.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using System.Linq;

namespace HotUpdate.Play
{
    public class WeekCardView : UIView
    {
        private WeekCardComponent component;
        private LoopScrollCellList loopList;
        
        public WeekCardView()
        {
            LoadViewPrefab("MonthCard/WeekCard.prefab");
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Runs after the base switch, so the balances are reloaded on every switch.
            LoadCurrency();
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new WeekCardComponent(Transform);
            loopList = component.scrollView.GetComponent<LoopScrollCellList>();
            // Same row type as the month list. MonthCardItem filters events by each card's own
            // type, so week cards redraw on their own events only.
            loopList.SetItemLogicDelegate(() => new MonthCardItem(this));
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange,OnCurrencyChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins. RemoveEvent(EventId.View_CurrencyChange,OnCurrencyChange);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Singleton<Lang>.Ins.Get("周卡");
        }

        protected override void OnShow()
        {
            base.OnShow();
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            // Takes types 4 and above, the complement of MonthCardView's filter.
            var MonthCardInfo = ManagedSingleton<MonthCardData>.Ins.GetAll().Where(x => x.Db.type >= 4).ToList();
            loopList.SetDataList(MonthCardInfo);
        }
        private void LoadCurrency()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)CurrencyType.GoldBound).icon, component.currencyIcon);
            component.currencyCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr((int)CurrencyType.GoldBound);
            component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)CurrencyType.GoldBound);
            };
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB((int)CurrencyType.Voucher).icon, component.voucherIcon);
            component.voucherCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
            component.voucher.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop((int)CurrencyType.Voucher);
            };
            // The voucher button shows only when the voucher balance is above zero.
            component.voucher.SetActive(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher)>0);
        }

        private void OnCurrencyChange(object data)
        {
            // The payload is cast to CurrencyType; any currency other than the two below leaves
            // the bar unchanged.
            var currency=(CurrencyType) data;
            switch (currency)
            {
                case CurrencyType.GoldBound:
                    component.currencyCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr((int)CurrencyType.GoldBound);
                    break;
                case CurrencyType.Voucher:
                    component.voucherCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.Voucher);
                    component.voucher.SetActive(ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Voucher) > 0);
                    break;
            }
        }
    }
}
