/*
 * Looks up the pop-up content view's widgets once, by hierarchy path under the PopArea node.
 * Callers can then set the title, body and close texts and react to the mask button through plain
 * public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
[AddComponentMenu("")]
public class ContentShowComponent : ComponentBase
{
    [HideInInspector] public S3Button mask_img;
    [HideInInspector] public Image content_scroll;
    [HideInInspector] public Image line_img;
    [HideInInspector] public Image viewport;
    [HideInInspector] public Text content;
    [HideInInspector] public Text title_txt;
    [HideInInspector] public Text close_txt;
    [HideInInspector] public GameObject popArea;

    public ContentShowComponent(Transform transform) : base(transform)
    {
        // Transform.Find returns null for a path that no longer exists, so renaming or moving a
        // node in the prefab makes this constructor throw instead of leaving the field empty.
        mask_img = mTransform.Find("PopArea/mask_img").GetComponent<S3Button>();
        content_scroll = mTransform.Find("PopArea/content_scroll").GetComponent<Image>();
        line_img = mTransform.Find("PopArea/content_scroll/line_img").GetComponent<Image>();
        viewport = mTransform.Find("PopArea/content_scroll/Viewport").GetComponent<Image>();
        content = mTransform.Find("PopArea/content_scroll/Viewport/Content").GetComponent<Text>();
        title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
        close_txt = mTransform.Find("PopArea/close_txt").GetComponent<Text>();
        popArea = mTransform.Find("PopArea").gameObject;
    }
}

}
