/*
 * Mobile cutscene skip view. It uses the prefab root's S3Button as btn before base.OnInited makes
 * it stop the timeline.
 */
using HotUpdate.UIExtern;

namespace HotUpdate
{
    public class TimeLinePassView : TimeLinePassViewBase
    {
        public TimeLinePassView()
        {
            LoadViewPrefab("TimeLine/TimeLinePassView.prefab");
        }

        protected override void OnInited()
        {
            btn = Transform.GetComponent<S3Button>();
            base.OnInited();
        }
    }
}
