/*
 * Binds the voucher popup's widgets by path: a Mask button over the background and, under
 * MainArea, the close button, the title, tip, current and cost texts, and a btn_group with a
 * voucher button and a money button that each hold their own label. Every lookup runs in the
 * constructor, so a missing path throws there.
 */
using UnityEngine;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class PopVoucherComponent: ComponentBase
    {
        [HideInInspector]public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector]public HotUpdate.UIExtern.S3Button close_Btn;
        [HideInInspector]public HotUpdate.UIExtern.S3Button voucher_btn;
        [HideInInspector]public HotUpdate.UIExtern.S3Button money_btn;
        [HideInInspector]public UnityEngine.UI.Image mainArea;
        [HideInInspector]public UnityEngine.UI.Text voucher_btn_txt;
        [HideInInspector]public UnityEngine.UI.Text money_btn_txt;
        [HideInInspector]public UnityEngine.UI.Text title_txt;
        [HideInInspector]public UnityEngine.UI.Text tip_txt;
        [HideInInspector]public UnityEngine.UI.Text cur_txt;
        [HideInInspector]public UnityEngine.UI.Text cost_txt;
        [HideInInspector]public GameObject btn_group;
        
        public PopVoucherComponent(Transform transform): base(transform)
        {
            // Paths are relative to mTransform from ComponentBase and are case-sensitive; e.g.
            // Mask and Close_Btn are capitalised.
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_Btn = mTransform.Find("MainArea/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // Each button's label is its child, so voucher_btn_txt and money_btn_txt follow their
            // buttons when the buttons are hidden or moved.
            voucher_btn = mTransform.Find("MainArea/btn_group/voucher_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            money_btn = mTransform.Find("MainArea/btn_group/money_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            mainArea = mTransform.Find("MainArea").GetComponent<UnityEngine.UI.Image>();
            voucher_btn_txt = mTransform.Find("MainArea/btn_group/voucher_btn/voucher_btn_txt").GetComponent<UnityEngine.UI.Text>();
            money_btn_txt = mTransform.Find("MainArea/btn_group/money_btn/money_btn_txt").GetComponent<UnityEngine.UI.Text>();
            title_txt = mTransform.Find("MainArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            tip_txt = mTransform.Find("MainArea/tip_txt").GetComponent<UnityEngine.UI.Text>();
            cur_txt = mTransform.Find("MainArea/cur_txt").GetComponent<UnityEngine.UI.Text>();
            cost_txt = mTransform.Find("MainArea/cost_txt").GetComponent<UnityEngine.UI.Text>();
            btn_group = mTransform.Find("MainArea/btn_group").gameObject;
        }
    }
}
