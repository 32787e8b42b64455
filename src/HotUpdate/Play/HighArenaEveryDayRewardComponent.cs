/*
 * Binds the widgets of a reward dialog into public fields. The dialog has a full-screen Mask and a
 * ContentPanel holding a title, an image, a close button, an OK button with its Text and HD image,
 * and a scrollable cellgroup. The constructor resolves each field once by path from mTransform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaEveryDayRewardComponent : ComponentBase
    {
        /// <summary>
        /// mask is fetched as an S3Button here, so a tap on the Mask backdrop can be handled like
        /// any other button click.
        /// </summary>
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button close_Btn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button ok_Btn;
        [HideInInspector]
        public UnityEngine.UI.Image contentPanel;
        [HideInInspector]
        public UnityEngine.UI.Image image;
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Text name_Txt;
        [HideInInspector]
        public UnityEngine.UI.Text text;
        [HideInInspector]
        public UnityEngine.GameObject btn;
        [HideInInspector]
        public UnityEngine.GameObject cellgroup;
        [HideInInspector]
        public UnityEngine.GameObject viewport;
        [HideInInspector]
        public UnityEngine.GameObject content;


        public HighArenaEveryDayRewardComponent(Transform transform): base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_Btn = mTransform.Find("ContentPanel/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            ok_Btn = mTransform.Find("ContentPanel/Btn/Ok_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            image = mTransform.Find("ContentPanel/Image").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("ContentPanel/Btn/Ok_Btn/HD").GetComponent<UnityEngine.UI.Image>();
            name_Txt = mTransform.Find("ContentPanel/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            text = mTransform.Find("ContentPanel/Btn/Ok_Btn/Text").GetComponent<UnityEngine.UI.Text>();
            btn = mTransform.Find("ContentPanel/Btn").gameObject;
            // cellgroup, viewport and content form a nested chain that ends at Viewport/content,
            // spelled with a lowercase c. Each of the three is fetched by its own full path from
            // the root.
            cellgroup = mTransform.Find("ContentPanel/cellgroup").gameObject;
            viewport = mTransform.Find("ContentPanel/cellgroup/Viewport").gameObject;
            content = mTransform.Find("ContentPanel/cellgroup/Viewport/content").gameObject;

        }

    }
}
