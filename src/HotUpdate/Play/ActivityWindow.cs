/*
 * Lists the activities to show in a looping scroll list, using ActivityItem for each cell. The
 * list is filled from ActivityData each time the view is shown and cleared when it is hidden, so
 * it reflects the data at open time.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;
    
    public class ActivityWindow : UIView
    {
        ActivityComponent component;
        LoopScrollCellList container;


        public ActivityWindow()
        {
            LoadViewPrefab("Activity/Activity.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ActivityComponent(Transform);
            container = component.container.GetComponent<LoopScrollCellList>();
            // Each new cell gets this view so it can load textures through it.
            container.SetItemLogicDelegate(() => new ActivityItem(this));
        }
        protected override void OnShow()
        {
            base.OnShow();
            // With both offsets at zero the rect matches its anchors exactly.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            var list = ManagedSingleton<ActivityData>.Ins.GetActiveShowsFormActivity();
            container.SetDataList(list);
        }

        protected override void OnHide()
        {
            base.OnHide();
            container.Clear(true);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }
        void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(94);
        }
    }
}
