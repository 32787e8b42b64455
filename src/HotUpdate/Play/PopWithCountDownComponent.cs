/*
 * Binds a countdown dialog's widgets by path: the full-screen mask_img and the di_img panel
 * holding the close button, the title, content and time texts, a divider, and a btn_group with
 * cancel and confirm buttons labelled by their child texts. All lookups run once in the
 * constructor, and a missing path throws there.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopWithCountDownComponent: ComponentBase
    {
        [HideInInspector]public HotUpdate.UIExtern.S3Button close_btn;
        [HideInInspector]public HotUpdate.UIExtern.S3Button cancel_btn;
        [HideInInspector]public HotUpdate.UIExtern.S3Button confirm_btn;
        [HideInInspector]public UnityEngine.UI.Image mask_img;
        [HideInInspector]public UnityEngine.UI.Image di_img;
        [HideInInspector]public UnityEngine.UI.Image line_img;
        [HideInInspector]public UnityEngine.UI.Text cancel_txt;
        [HideInInspector]public UnityEngine.UI.Text confirm_txt;
        [HideInInspector]public UnityEngine.UI.Text title_txt;
        [HideInInspector]public UnityEngine.UI.Text content_txt;
        [HideInInspector]public UnityEngine.UI.Text time_txt;
        [HideInInspector]public GameObject btn_group;
        
        public PopWithCountDownComponent(Transform transform): base(transform)
        {
            // Every path except mask_img starts at di_img, so the whole dialog moves and hides
            // with that panel.
            close_btn = mTransform.Find("di_img/close_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            cancel_btn = mTransform.Find("di_img/btn_group/cancel_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            confirm_btn = mTransform.Find("di_img/btn_group/confirm_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            mask_img = mTransform.Find("mask_img").GetComponent<UnityEngine.UI.Image>();
            di_img = mTransform.Find("di_img").GetComponent<UnityEngine.UI.Image>();
            line_img = mTransform.Find("di_img/line_img").GetComponent<UnityEngine.UI.Image>();
            // Button labels are children of their buttons; e.g. cancel_txt sits under cancel_btn.
            cancel_txt = mTransform.Find("di_img/btn_group/cancel_btn/cancel_txt").GetComponent<UnityEngine.UI.Text>();
            confirm_txt = mTransform.Find("di_img/btn_group/confirm_btn/confirm_txt").GetComponent<UnityEngine.UI.Text>();
            title_txt = mTransform.Find("di_img/title_txt").GetComponent<UnityEngine.UI.Text>();
            content_txt = mTransform.Find("di_img/content_txt").GetComponent<UnityEngine.UI.Text>();
            // time_txt sits beside btn_group rather than inside a button.
            time_txt = mTransform.Find("di_img/time_txt").GetComponent<UnityEngine.UI.Text>();
            btn_group = mTransform.Find("di_img/btn_group").gameObject;
        }
    }
}
