/*
 * Looks up the skill reset popup's widgets by fixed paths under mTransform in its constructor and
 * keeps them in public fields. Under ContentPanel sit the Title, a Point group, a Lingyu button
 * with its icon, background and coin text, and ResetBtn with its label.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class SkillResetPopComponent: ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public S3Button closeBtn;
        [HideInInspector] public S3Button lingyu;
        [HideInInspector] public S3Button resetBtn;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image pointIconIma;
        [HideInInspector] public Image lingyu_Ima;
        /// <summary>
        /// Named apart from bg_Ima because two nodes are called Bg_Ima: this one is under Lingyu,
        /// while bg_Ima is under Point.
        /// </summary>
        [HideInInspector] public Image LingyuBg_ImaI;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text desTxt;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public Text coin_Txt;
        [HideInInspector] public Text resetTxt;
        /// <summary>
        /// Holds the Point GameObject; its children bg_Ima, pointIconIma, tipsTxt and numTxt are
        /// cached separately.
        /// </summary>
        [HideInInspector] public GameObject point;

        /// <summary>
        /// A path that no longer matches the prefab makes Find return null, and the chained call
        /// throws during construction.
        /// </summary>
        public SkillResetPopComponent(Transform transform): base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            closeBtn = mTransform.Find("ContentPanel/Title/CloseBtn").GetComponent<S3Button>();
            lingyu = mTransform.Find("ContentPanel/Lingyu").GetComponent<S3Button>();
            resetBtn = mTransform.Find("ContentPanel/ResetBtn").GetComponent<S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            bg_Ima = mTransform.Find("ContentPanel/Point/Bg_Ima").GetComponent<Image>();
            pointIconIma = mTransform.Find("ContentPanel/Point/PointIconIma").GetComponent<Image>();
            lingyu_Ima = mTransform.Find("ContentPanel/Lingyu/Lingyu_Ima").GetComponent<Image>();
            LingyuBg_ImaI = mTransform.Find("ContentPanel/Lingyu/Bg_Ima").GetComponent<Image>();
            nameTxt = mTransform.Find("ContentPanel/Title/NameTxt").GetComponent<Text>();
            desTxt = mTransform.Find("ContentPanel/DesTxt").GetComponent<Text>();
            tipsTxt = mTransform.Find("ContentPanel/Point/TipsTxt").GetComponent<Text>();
            numTxt = mTransform.Find("ContentPanel/Point/NumTxt").GetComponent<Text>();
            coin_Txt = mTransform.Find("ContentPanel/Lingyu/Coin_Txt").GetComponent<Text>();
            resetTxt = mTransform.Find("ContentPanel/ResetBtn/ResetTxt").GetComponent<Text>();
            point = mTransform.Find("ContentPanel/Point").gameObject;
        }
    }
}
