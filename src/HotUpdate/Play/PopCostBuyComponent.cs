/*
 * Caches a cost-purchase popup's parts: a root Mark button and a ContentPanel. The panel holds a
 * title row with a name text and close button, a description text, a Tips group with background,
 * icon, tip text and number text, and a reset button with its label.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;
namespace HotUpdate.Play
{
    public class PopCostBuyComponent : ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image icon;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text desTxt;
        [HideInInspector] public GameObject tips;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public S3Button resetBtn;
        [HideInInspector] public Text resetTxt;

        /// <summary>
        /// Paths are relative to the root transform; a child missing from the prefab makes Find
        /// return null and the constructor throw.
        /// </summary>
        public PopCostBuyComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
            bg_Ima = mTransform.Find("ContentPanel/Tips/Bg_Ima").GetComponent<Image>();
            icon = mTransform.Find("ContentPanel/Tips/Icon").GetComponent<Image>();
            nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>();
            desTxt = mTransform.Find("ContentPanel/DesTxt").GetComponent<Text>();
            tips = mTransform.Find("ContentPanel/Tips").gameObject;
            tipsTxt = mTransform.Find("ContentPanel/Tips/TipsTxt").GetComponent<Text>();
            numTxt = mTransform.Find("ContentPanel/Tips/NumTxt").GetComponent<Text>();
            resetBtn = mTransform.Find("ContentPanel/ResetBtn").GetComponent<S3Button>();
            resetTxt = mTransform.Find("ContentPanel/ResetBtn/ResetTxt").GetComponent<Text>();
        }
    }
}
