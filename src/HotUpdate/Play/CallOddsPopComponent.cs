/*
 * Binds the parts of a popup: a full-screen mask button, plus a container image holding a close
 * button, a line image, and title, current-level, next-level and description texts. The container
 * also holds a content object for the list. Every lookup except the mask goes through the
 * container child.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class CallOddsPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button close_btn;
        [HideInInspector] public Image container;
        [HideInInspector] public Image line;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text cur_level_txt;
        [HideInInspector] public Text next_level_txt;
        [HideInInspector] public Text des_txt;
        [HideInInspector] public GameObject content;
        /// <summary>
        /// mask is found at the root, while the rest are found through container. Moving the mask
        /// inside container, or the others out of it, breaks their paths.
        /// </summary>
        public CallOddsPopComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("mask").GetComponent<S3Button>();
            close_btn = mTransform.Find("container/close_btn").GetComponent<S3Button>();
            container = mTransform.Find("container").GetComponent<Image>();
            line = mTransform.Find("container/line").GetComponent<Image>();
            title_txt = mTransform.Find("container/title_txt").GetComponent<Text>();
            cur_level_txt = mTransform.Find("container/cur_level_txt").GetComponent<Text>();
            next_level_txt = mTransform.Find("container/next_level_txt").GetComponent<Text>();
            des_txt = mTransform.Find("container/des_txt").GetComponent<Text>();
            content = mTransform.Find("container/content").gameObject;
        }
    }
}
