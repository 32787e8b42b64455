/*
 * Binds the stronghold sign-up dialog to fields by resolving each child path under mTransform from
 * ComponentBase. Mask sits at the root; the rest lies under Container. Container holds a title,
 * count and tips texts, a Condition text with a Line image, a sign-on button with its label, and a
 * Group holding two condition rows. Each condition row has a Toggle image, a Gou image under that
 * toggle, and a text. Every path must exist, or Transform.Find returns null and the chained call
 * throws.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSignUpComponent:ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button mask = null;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button signOnBtn = null;
        [HideInInspector]
        public UnityEngine.UI.Image container = null;
        [HideInInspector]
        public UnityEngine.UI.Image toggle2 = null;
        [HideInInspector]
        public UnityEngine.UI.Image line = null;
        [HideInInspector]
        public UnityEngine.UI.Image gou = null;
        [HideInInspector]
        public UnityEngine.UI.Image toggle1 = null;
        [HideInInspector]
        public UnityEngine.UI.Image Toggle2GouI = null;
        [HideInInspector]
        public UnityEngine.UI.Image ConditionLineI = null;
        [HideInInspector]
        public UnityEngine.UI.Text condition2Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text condition1Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text signOnBtnTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text condition = null;
        [HideInInspector]
        public UnityEngine.UI.Text count = null;
        [HideInInspector]
        public UnityEngine.UI.Text tips = null;
        [HideInInspector]
        public UnityEngine.UI.Text title = null;
        [HideInInspector]
        public GameObject condition2 = null;
        [HideInInspector]
        public GameObject group = null;
        [HideInInspector]
        public GameObject condition1 = null;

        /// <summary>
        /// All lookups run here, so every field is set before the object is used.
        /// </summary>
        public StrongholdSignUpComponent(Transform transform)  : base(transform)
        {
            // Mask is found directly under the root, outside Container, and is bound as a button
            // rather than an image.
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            signOnBtn = mTransform.Find("Container/SignOnBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            // The Image is read from Container itself, the parent of every other member except
            // mask.
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            toggle2 = mTransform.Find("Container/Group/Condition2/Toggle2").GetComponent<UnityEngine.UI.Image>();
            // Same path as ConditionLineI, so line and ConditionLineI are one Image.
            line = mTransform.Find("Container/Condition/Line").GetComponent<UnityEngine.UI.Image>();
            // Both condition toggles have a child named Gou. This one, under Toggle1, goes to gou;
            // the one under Toggle2 goes to Toggle2GouI.
            gou = mTransform.Find("Container/Group/Condition1/Toggle1/Gou").GetComponent<UnityEngine.UI.Image>();
            toggle1 = mTransform.Find("Container/Group/Condition1/Toggle1").GetComponent<UnityEngine.UI.Image>();
            Toggle2GouI = mTransform.Find("Container/Group/Condition2/Toggle2/Gou").GetComponent<UnityEngine.UI.Image>();
            ConditionLineI = mTransform.Find("Container/Condition/Line").GetComponent<UnityEngine.UI.Image>();
            condition2Txt = mTransform.Find("Container/Group/Condition2/Condition2Txt").GetComponent<UnityEngine.UI.Text>();
            condition1Txt = mTransform.Find("Container/Group/Condition1/Condition1Txt").GetComponent<UnityEngine.UI.Text>();
            // The label lies under SignOnBtn, so it is part of the sign-on button's subtree.
            signOnBtnTxt = mTransform.Find("Container/SignOnBtn/SignOnBtnTxt").GetComponent<UnityEngine.UI.Text>();
            // Condition is bound as a Text while also being the parent of the Line image.
            condition = mTransform.Find("Container/Condition").GetComponent<UnityEngine.UI.Text>();
            count = mTransform.Find("Container/Count").GetComponent<UnityEngine.UI.Text>();
            tips = mTransform.Find("Container/Tips").GetComponent<UnityEngine.UI.Text>();
            title = mTransform.Find("Container/Title").GetComponent<UnityEngine.UI.Text>();
            condition2 = mTransform.Find("Container/Group/Condition2").gameObject;
            // Group contains both Condition1 and Condition2, so deactivating it hides both
            // condition rows at once.
            group = mTransform.Find("Container/Group").gameObject;
            condition1 = mTransform.Find("Container/Group/Condition1").gameObject;
        }
    }
}
