/*
 * Lists cards of type below 4 in a recycling scroll list, with each row driven by a MonthCardItem
 * created through the list's delegate. The list is refilled from MonthCardData each time the view
 * shows and cleared on hide.
 */
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MonthCardView : UIView
    {
        private MonthCardComponent component;
        private LoopScrollCellList loopList;
        public MonthCardView()
        {
            LoadViewPrefab("MonthCard/MonthCard.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MonthCardComponent(Transform);
            loopList=component.scrollView.GetComponent<LoopScrollCellList>();
            loopList.SetItemLogicDelegate(() => new MonthCardItem(this));
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zeroing both offsets stretches the view to fill its parent's rect.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            RefreshList();
            
        }

        protected override void OnHide()
        {
            base.OnHide();
            loopList.Clear(true);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
         }
        private void RefreshList()
        {
            // Types 4 and above are shown by WeekCardView instead.
            var MonthCardInfo = ManagedSingleton<MonthCardData>.Ins.GetAll().Where(x => x.Db.type < 4).ToList();
            loopList.SetDataList(MonthCardInfo);
        }
    }
}
