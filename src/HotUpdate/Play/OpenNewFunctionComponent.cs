/*
 * Binds the UI parts of a new-function panel. The constructor finds eight children by fixed path
 * under the given root and caches their S3Button, Image or Text components in public fields. Any
 * path missing from the prefab makes Find return null and GetComponent throw, so these names must
 * match the hierarchy.
 */
namespace HotUpdate.Play
{
    public class OpenNewFunctionComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public HotUpdate.UIExtern.S3Button maskBg_Img;
        [UnityEngine.HideInInspector] public UnityEngine.UI.Image longBg_Img;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Image line;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Image line1;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Image icon_Img;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Text title_Txt;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Text funcdes_Txt;

        [UnityEngine.HideInInspector] public UnityEngine.UI.Text icon_Txt;

        public OpenNewFunctionComponent(UnityEngine.Transform transform) : base(transform)
        {
            // maskBg_Img holds the long background, both lines and the description text; the title
            // sits inside the long background.
            maskBg_Img = mTransform.Find("maskBg_Img").GetComponent<HotUpdate.UIExtern.S3Button>();
            longBg_Img = mTransform.Find("maskBg_Img/longBg_Img").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("maskBg_Img/line").GetComponent<UnityEngine.UI.Image>();
            line1 = mTransform.Find("maskBg_Img/line1").GetComponent<UnityEngine.UI.Image>();
            icon_Img = mTransform.Find("icon_Img").GetComponent<UnityEngine.UI.Image>();
            title_Txt = mTransform.Find("maskBg_Img/longBg_Img/title_Txt").GetComponent<UnityEngine.UI.Text>();
            funcdes_Txt = mTransform.Find("maskBg_Img/funcdes_Txt").GetComponent<UnityEngine.UI.Text>();
            // The icon text is a child of icon_Img, not of the mask.
            icon_Txt = mTransform.Find("icon_Img/icon_Txt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
