/*
 * Finds the parts of a bless list popup once by path under mTransform. These are a backdrop and a
 * close button, the container and viewport images, a title text, and the Content object beneath
 * the scroll viewport.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;

    public class DungeonBlessPopComponent : ComponentBase
    {
        //可隐藏：Mask
        [HideInInspector] public S3Button mask;
        //可隐藏：Container/Top/CloseBtn
        [HideInInspector] public S3Button closeBtn;
        //可隐藏：Container
        [HideInInspector] public Image container;
        //可隐藏：Container/BlessPack/Viewport
        [HideInInspector] public Image viewport;
        //可隐藏：Container/Top/Title
        [HideInInspector] public Text title;
        //可隐藏：Container/BlessPack/Viewport/Content
        [HideInInspector] public GameObject content;

        public DungeonBlessPopComponent(Transform transform) : base(transform)
        {
            // The backdrop is read as an S3Button rather than an Image, so taps outside the
            // container can be handled.
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/Top/CloseBtn").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            viewport = mTransform.Find("Container/BlessPack/Viewport").GetComponent<Image>();
            title = mTransform.Find("Container/Top/Title").GetComponent<Text>();
            // content is kept as a GameObject because it is the parent node under Viewport rather
            // than a widget.
            content = mTransform.Find("Container/BlessPack/Viewport/Content").gameObject;
        }
    }
}
