/*
 * Binds the offline-reward popup's prefab children to fields, using fixed child paths under the
 * root transform, for OfflineRewardWindow to fill and wire. Each lookup runs once in the
 * constructor. If a path is missing, Transform.Find returns null and the GetComponent call after
 * it throws.
 */
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class OfflineRewardComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button get_Btn;
        [HideInInspector] public S3Button adGet_Btn;
        /// <summary>
        /// Typed as a button although named as text. The window binds a click handler to it and
        /// also sets the Text component on the same object.
        /// </summary>
        [HideInInspector] public S3Button double_Txt;
        [HideInInspector] public Image leftImg;
        [HideInInspector] public Image rightImg;
        [HideInInspector] public Image middle;
        [HideInInspector] public Image image;
        [HideInInspector] public Text time_Txt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text getBtnTxt;
        [HideInInspector] public Text adGetBtnTxt;
        [HideInInspector] public Text warn_Txt;
        /// <summary>
        /// The window registers this node's RectTransform as its pop area.
        /// </summary>
        [HideInInspector] public GameObject popArea;
        /// <summary>
        /// Carries the LoopScrollCellList that the window fills with reward cells.
        /// </summary>
        [HideInInspector] public GameObject reward_Grp;

        public OfflineRewardComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            get_Btn = mTransform.Find("PopArea/BottonArea/Get_Btn").GetComponent<S3Button>();
            adGet_Btn = mTransform.Find("PopArea/BottonArea/AdGet_Btn").GetComponent<S3Button>();
            double_Txt = mTransform.Find("PopArea/BottonArea/Double_Txt").GetComponent<S3Button>();
            leftImg = mTransform.Find("PopArea/leftImg").GetComponent<Image>();
            rightImg = mTransform.Find("PopArea/rightImg").GetComponent<Image>();
            middle = mTransform.Find("PopArea/middle").GetComponent<Image>();
            image = mTransform.Find("PopArea/middle/Image").GetComponent<Image>();
            time_Txt = mTransform.Find("PopArea/middle/Time_Grp/Time_Txt").GetComponent<Text>();
            titleTxt = mTransform.Find("PopArea/middle/TitleTxt").GetComponent<Text>();
            getBtnTxt = mTransform.Find("PopArea/BottonArea/GetBtnTxt").GetComponent<Text>();
            adGetBtnTxt = mTransform.Find("PopArea/BottonArea/AdGetBtnTxt").GetComponent<Text>();
            warn_Txt = mTransform.Find("PopArea/BottonArea/Warn_Txt").GetComponent<Text>();
            popArea = mTransform.Find("PopArea").gameObject;
            reward_Grp = mTransform.Find("PopArea/middle/Reward_Grp").gameObject;
        }
    }
}
