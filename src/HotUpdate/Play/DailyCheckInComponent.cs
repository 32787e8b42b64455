/*
 * Looks up the daily check-in window's controls once, in the constructor, by fixed paths under its
 * root transform, and exposes them as fields for the window code.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DailyCheckInComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Inspector, because they are filled
        /// by code instead of by dragging.
        /// </summary>
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button get_Btn;
        [HideInInspector]
        public Text time_Txt;
        [HideInInspector]
        public Text tabBtnTxt;
        [HideInInspector]
        public Text des_Txt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text MainAreaTitle_TxtT;
        [HideInInspector]
        public GameObject checkIn_Grp;

        /// <summary>
        /// Transform.Find returns null for a missing child, so a renamed or moved prefab child
        /// throws when GetComponent or gameObject is then called on it.
        /// </summary>
        public DailyCheckInComponent(Transform transform) : base(transform)
        {
            this.mask = this.mTransform.Find("Mask").GetComponent<S3Button>();
            this.get_Btn = this.mTransform.Find("MainArea/Get_Btn").GetComponent<S3Button>();
            this.time_Txt = this.mTransform.Find("MainArea/Time_Grp/Time_Txt").GetComponent<Text>();
            this.tabBtnTxt = this.mTransform.Find("MainArea/TabBtnTxt").GetComponent<Text>();
            this.des_Txt = this.mTransform.Find("MainArea/Des_Txt").GetComponent<Text>();
            this.txt = this.mTransform.Find("MainArea/txt").GetComponent<Text>();
            this.MainAreaTitle_TxtT = this.mTransform.Find("MainArea/Title_Txt").GetComponent<Text>();
            this.checkIn_Grp = this.mTransform.Find("MainArea/CheckIn_Grp").gameObject;
        }
    }
}
