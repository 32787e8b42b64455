/*
 * Shows the loop task tab. OnInited sets up a scrolling list that makes a TaskLoopItem per cell.
 * OnShow stretches the view to its parent and fills the list from TaskDailyData's current loop
 * infos, and OnHide clears the list.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{

    class TaskLoopView : UIView
    {
        private TaskLoopComponent component = null;
        private LoopScrollCellList loopTaskGrp = null;

        public TaskLoopView() : base() { this.LoadViewPrefab("Task/TaskLoop.prefab"); }

        protected override void OnInited()
        {
            base.OnInited();

            component = new TaskLoopComponent(Transform);

            loopTaskGrp = component.loopTask_Grp.GetComponent<LoopScrollCellList>();
            loopTaskGrp.SetItemLogicDelegate(() =>
            {
                return new TaskLoopItem();
            });
        }

        protected override void OnHide()
        {
            base.OnHide();
            loopTaskGrp.Clear();
        }

        protected override void OnShow()
        {
            base.OnShow();

            // Zero offsets make the view fill the container it was opened into.
            RectTransform.offsetMin = UnityEngine.Vector2.zero;
            RectTransform.offsetMax = UnityEngine.Vector2.zero;

            loopTaskGrp.SetDataList(TaskDailyData.Ins.GetCurrentLoopInfos());
        }
    }
}
