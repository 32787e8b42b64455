/*
 * Base skip view. Subclasses must assign btn before calling OnInited, which makes a click stop the
 * playing timeline.
 */
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate
{
    public class TimeLinePassViewBase : UIView
    {
        protected S3Button btn;
        public TimeLinePassViewBase()
        {
        }
        protected override void OnInited()
        {
            base.OnInited();
            btn.OnClickEvent = () =>
            {
                TimelineModule.Ins.Stop();
            };
        }
    }
}
