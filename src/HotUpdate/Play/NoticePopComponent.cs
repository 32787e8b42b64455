/*
 * Caches references to the notice popup prefab's children by fixed paths relative to mTransform,
 * with all but the mask under PopArea. The paths must match the prefab, since GetComponent or
 * gameObject on a missing child throws in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class NoticePopComponent : ComponentBase
    { 
        /// <summary>
        /// Found at the root rather than under PopArea, unlike the other references.
        /// </summary>
        [HideInInspector]public S3Button mask_img;
        [HideInInspector]public S3Button close_btn;
        [HideInInspector]public S3Button read_btn;
        [HideInInspector]public Image content_scroll;
        [HideInInspector]public Text content;
        [HideInInspector]public Text title_txt;
        [HideInInspector]public Text time_tex;
        [HideInInspector]public Text read_tex;
        [HideInInspector]public Text close_txt;
        [HideInInspector]public GameObject popArea;
        
        public NoticePopComponent(Transform transform) : base(transform)
        {
            mask_img = mTransform.Find("mask_img").GetComponent<S3Button>();
            close_btn = mTransform.Find("PopArea/close_btn").GetComponent<S3Button>();
            read_btn = mTransform.Find("PopArea/read_btn").GetComponent<S3Button>();
            content_scroll = mTransform.Find("PopArea/content_scroll").GetComponent<Image>();
            // The notice body Text is the content object of the content_scroll viewport itself,
            // not a separate child under it.
            content = mTransform.Find("PopArea/content_scroll/Viewport/Content").GetComponent<Text>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
            time_tex = mTransform.Find("PopArea/time_tex").GetComponent<Text>();
            read_tex = mTransform.Find("PopArea/read_tex").GetComponent<Text>();
            close_txt = mTransform.Find("PopArea/close_txt").GetComponent<Text>();
            popArea = mTransform.Find("PopArea").gameObject;
        }
    }
}
