/*
 * Gathers references to every control of the chest pop-up so other code can set its texts and
 * images and hook up its buttons. The constructor runs once. It resolves each child by a fixed
 * path under the root transform and stores it in a public field. Nearly everything sits under
 * ContentPanel, which holds four buttons with their label texts, a title, a description framed by
 * left and right line images, a count text, and a scroll view. The one exception is the Mask
 * image, which is a direct child of the root. The fields are hidden in the Inspector, so the
 * lookup in the constructor is their only source.
 */
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandChestPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button active_btn;
        [HideInInspector]
        public S3Button close_btn;
        [HideInInspector]
        public S3Button get_btn;
        [HideInInspector]
        public S3Button advert_btn;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image advert_ima;
        [HideInInspector]
        public Image right_line;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image treasure_ima;
        [HideInInspector]
        public Image frame_bg;
        [HideInInspector]
        public Image contentPanel;
        [HideInInspector]
        public Image left_line;
        [HideInInspector]
        public Text num_txt;
        [HideInInspector]
        public Text active_txt;
        [HideInInspector]
        public Text des_txt;
        [HideInInspector]
        public Text advert_btn_txt;
        [HideInInspector]
        public Text advert_count_txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text get_btn_txt;
        [HideInInspector]
        public Text active_btn_txt;
        [HideInInspector]
        public GameObject scroll_view;
        /// <summary>
        /// Holds the GameObject inside the scroll view's viewport, not a component on it. Entries
        /// added to the list must be parented here.
        /// </summary>
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// The paths follow the prefab hierarchy exactly. If any child is renamed or moved, Find
        /// returns null and the chained call throws, so construction stops at that field.
        /// </summary>
        public SavageLandChestPopComponent(Transform transform) : base(transform)
        {
            active_btn = mTransform.Find("ContentPanel/active_btn").GetComponent<S3Button>();
            close_btn = mTransform.Find("ContentPanel/close_btn").GetComponent<S3Button>();
            get_btn = mTransform.Find("ContentPanel/get_btn").GetComponent<S3Button>();
            advert_btn = mTransform.Find("ContentPanel/advert_btn").GetComponent<S3Button>();
            // Mask is looked up at the root, outside ContentPanel, so it can cover the area around
            // the panel.
            mask = mTransform.Find("Mask").GetComponent<Image>();
            advert_ima = mTransform.Find("ContentPanel/advert_btn/advert_ima").GetComponent<Image>();
            right_line = mTransform.Find("ContentPanel/des_txt/right_line").GetComponent<Image>();
            viewport = mTransform.Find("ContentPanel/scroll_view/viewport").GetComponent<Image>();
            treasure_ima = mTransform.Find("ContentPanel/treasure_ima").GetComponent<Image>();
            frame_bg = mTransform.Find("ContentPanel/frame_bg").GetComponent<Image>();
            // ContentPanel is the root path segment and is also read as an Image, so the panel
            // object must carry an Image component itself.
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            left_line = mTransform.Find("ContentPanel/des_txt/left_line").GetComponent<Image>();
            num_txt = mTransform.Find("ContentPanel/num_txt").GetComponent<Text>();
            active_txt = mTransform.Find("ContentPanel/active_btn/active_txt").GetComponent<Text>();
            des_txt = mTransform.Find("ContentPanel/des_txt").GetComponent<Text>();
            advert_btn_txt = mTransform.Find("ContentPanel/advert_btn/advert_btn_txt").GetComponent<Text>();
            advert_count_txt = mTransform.Find("ContentPanel/advert_btn/advert_count_txt").GetComponent<Text>();
            title_txt = mTransform.Find("ContentPanel/title_txt").GetComponent<Text>();
            get_btn_txt = mTransform.Find("ContentPanel/get_btn/get_btn_txt").GetComponent<Text>();
            active_btn_txt = mTransform.Find("ContentPanel/active_btn/active_btn_txt").GetComponent<Text>();
            // Both the scroll view and its content are kept as GameObjects, so callers can toggle
            // them or parent items under them without a specific component type.
            scroll_view = mTransform.Find("ContentPanel/scroll_view").gameObject;
            content = mTransform.Find("ContentPanel/scroll_view/viewport/content").gameObject;
        }
    }
}
