/*
 * Caches references to a popup's widgets under the given transform: a Mark button, a close button
 * and name text in the title, and a scrolling pool area inside ContentPanel. The constructor
 * resolves every reference once by hierarchy path, so callers read the public fields instead of
 * searching the hierarchy again.
 */
namespace HotUpdate.Play
{
    public class CallActorInfoPopComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mark;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button closeBtn;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image contentPanel;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image poolView;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text nameTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject poolPart;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject poolScroll;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject poolContent;

        public CallActorInfoPopComponent(UnityEngine.Transform transform) : base(transform)
        {
            // Transform.Find returns null for a missing path, so a renamed or moved node makes the
            // chained GetComponent or gameObject call throw here while the popup is being built.
            mark = mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            poolView = mTransform.Find("ContentPanel/PoolPart/PoolScroll/PoolView").GetComponent<UnityEngine.UI.Image>();
            nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<UnityEngine.UI.Text>();
            poolPart = mTransform.Find("ContentPanel/PoolPart").gameObject;
            poolScroll = mTransform.Find("ContentPanel/PoolPart/PoolScroll").gameObject;
            poolContent = mTransform.Find("ContentPanel/PoolPart/PoolScroll/PoolView/PoolContent").gameObject;
        }
    }
}
