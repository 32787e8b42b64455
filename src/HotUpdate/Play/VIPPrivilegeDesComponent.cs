/*
 * Binds the privilege summary popup's widgets by path once, in the constructor: a full-screen mask
 * and a close button (both S3Buttons), the title text, the description list node, and the main
 * area the window uses as its pop-up area.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class VIPPrivilegeDesComponent : ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector]
        public UnityEngine.UI.Image di;
        [HideInInspector]
        public UnityEngine.UI.Text title_Txt;
        [HideInInspector]
        public UnityEngine.GameObject desList;
        [HideInInspector]
        public UnityEngine.GameObject mainArea;
        public VIPPrivilegeDesComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("MainArea/TopContain/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            di = mTransform.Find("MainArea/Di").GetComponent<UnityEngine.UI.Image>();
            title_Txt = mTransform.Find("MainArea/TopContain/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            desList = mTransform.Find("MainArea/Container/DesList").gameObject;
            // mainArea is the parent of the other MainArea nodes. The window registers its
            // RectTransform as the PopArea.
            mainArea = mTransform.Find("MainArea").gameObject;

        }
    }
}
