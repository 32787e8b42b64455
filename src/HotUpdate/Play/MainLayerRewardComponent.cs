/*
 * Maps the layer-reward dialog's hierarchy onto fields during construction. Mask sits at the root,
 * and every other node lives under Container. Container holds two parallel scroll lists,
 * firstPassList and passList, and each has a Viewport with a Content node. Because both lists use
 * identical child names, each field's path must name its own list.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainLayerRewardComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button getBtn;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image passBg;
        [HideInInspector] public Image firstPassBg;
        [HideInInspector] public Image container;
        /// <summary>
        /// This is the passList viewport. The firstPassList viewport is stored separately in
        /// viewport, although both paths end in Viewport.
        /// </summary>
        [HideInInspector] public Image passListViewportI;
        [HideInInspector] public Text firstPassTitleTxt;
        [HideInInspector] public Text passTxt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public Text firstPassTxt;
        [HideInInspector] public Text getTxt;
        [HideInInspector] public GameObject firstPassList;
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject passList;
        /// <summary>
        /// This field holds passList's Content node, and content holds firstPassList's. The two
        /// fields are told apart only by their parent paths.
        /// </summary>
        [HideInInspector] public GameObject ViewportContent;

        public MainLayerRewardComponent(Transform transform):base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("Container/closeBtn").GetComponent<S3Button>();
            getBtn = mTransform.Find("Container/getBtn").GetComponent<S3Button>();
            viewport = mTransform.Find("Container/firstPassList/Viewport").GetComponent<Image>();
            passBg = mTransform.Find("Container/passBg").GetComponent<Image>();
            firstPassBg = mTransform.Find("Container/firstPassBg").GetComponent<Image>();
            // Container is the Image on the node that is the parent of every path here except
            // Mask.
            container = mTransform.Find("Container").GetComponent<Image>();
            passListViewportI = mTransform.Find("Container/passList/Viewport").GetComponent<Image>();
            firstPassTitleTxt = mTransform.Find("Container/firstPassTitleTxt").GetComponent<Text>();
            passTxt = mTransform.Find("Container/passTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/titleTxt").GetComponent<Text>();
            firstPassTxt = mTransform.Find("Container/firstPassTxt").GetComponent<Text>();
            // getTxt is the label nested inside getBtn, so moving the label out of the button
            // breaks this path.
            getTxt = mTransform.Find("Container/getBtn/getTxt").GetComponent<Text>();
            firstPassList = mTransform.Find("Container/firstPassList").gameObject;
             content = mTransform.Find("Container/firstPassList/Viewport/Content").gameObject;
             passList = mTransform.Find("Container/passList").gameObject;
             ViewportContent = mTransform.Find("Container/passList/Viewport/Content").gameObject;
        }


    }
}
