/*
 * Binds the controls of an item-ways popup prefab to public fields by looking up fixed paths below
 * mTransform in the constructor. It finds a mask button at the root, the Container image, a title
 * group with its line and description text, and a scroller with its viewport and content.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ItemWaysPopComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask_Btn;
        [HideInInspector]
        public Image container;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Text itemWayDes_Txt;
        [HideInInspector]
        public GameObject title;
        [HideInInspector]
        public GameObject itemWayScroller;
        [HideInInspector]
        public GameObject content;
        public ItemWaysPopComponent(Transform transform) : base(transform)
        {
            // Paths are relative to the transform given to the base constructor. A renamed node
            // makes Find return null, and the chained call then throws.
            mask_Btn = mTransform.Find("Mask_Btn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/Title/Line").GetComponent<Image>();
            viewport = mTransform.Find("Container/ItemWayScroller/Viewport").GetComponent<Image>();
            itemWayDes_Txt = mTransform.Find("Container/Title/ItemWayDes_Txt").GetComponent<Text>();
            title = mTransform.Find("Container/Title").gameObject;
            itemWayScroller = mTransform.Find("Container/ItemWayScroller").gameObject;
            content = mTransform.Find("Container/ItemWayScroller/Viewport/Content").gameObject;
        }
    }
}
