/*
 * Binds the festive check-in window's widgets: the constructor looks up each child by a fixed path
 * under the root transform passed to the base class. It caches that child's S3Button, Image, Text
 * or GameObject in a public field for the window code.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play {

    /// <summary>
    /// 这个是脚本自动生成的. 再次生成会被覆盖.
    /// </summary>
    public class FestiveSignMainComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button mask;
        [HideInInspector]
        public S3Button get_Btn;
        [HideInInspector]
        public S3Button closeBtn;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image ima;
        [HideInInspector]
        public Text time_Txt;
        [HideInInspector]
        public Text tabBtnTxt;
        [HideInInspector]
        public Text des_Txt;
        [HideInInspector]
        public Text MainAreaTitle_TxtT;
        [HideInInspector]
        public GameObject mainArea;
        [HideInInspector]
        public GameObject checkIn_Grp;
        /// <summary>
        /// Transform.Find returns null for a missing path, so a renamed or moved child makes
        /// construction throw rather than failing later.
        /// </summary>
        public FestiveSignMainComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            get_Btn = mTransform.Find("MainArea/Get_Btn").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/CloseBtn").GetComponent<S3Button>();
            bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
            // Lookups go up to three levels deep, e.g. the close button's image under
            // MainArea/CloseBtn/Ima, so moving a parent node breaks every path below it.
            ima = mTransform.Find("MainArea/CloseBtn/Ima").GetComponent<Image>();
            time_Txt = mTransform.Find("MainArea/Time_Grp/Time_Txt").GetComponent<Text>();
            tabBtnTxt = mTransform.Find("MainArea/TabBtnTxt").GetComponent<Text>();
            des_Txt = mTransform.Find("MainArea/Des_Txt").GetComponent<Text>();
            MainAreaTitle_TxtT = mTransform.Find("MainArea/Title_Txt").GetComponent<Text>();
            mainArea = mTransform.Find("MainArea").gameObject;
            checkIn_Grp = mTransform.Find("MainArea/CheckIn_Grp").gameObject;
        }
    }
}
