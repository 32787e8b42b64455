/*
 * Holds references to the child widgets of one item view: a head with frame, icon and title, the
 * name, online text, several cost counts with icons, and a log line. The constructor looks each
 * one up once by its path under the given transform, so callers set text and images through these
 * fields instead of searching the hierarchy.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

namespace HotUpdate.Play
{
    public class SuzerainItemComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of Unity's Inspector; they are filled in
        /// code, not by serialized references.
        /// </summary>
        [HideInInspector] public UIExtern.S3Button sHeadBg;
        [HideInInspector] public UIExtern.S3Button clickBtn;
        [HideInInspector] public Image right;
        [HideInInspector] public Image gHotIcon2;
        [HideInInspector] public Image getcost2;
        [HideInInspector] public Image getcost1;
        [HideInInspector] public Image hotIcon;
        [HideInInspector] public Image hot;
        [HideInInspector] public Image gHotIcon1;
        [HideInInspector] public Image titleIcon;
        [HideInInspector] public Image sKuang;
        [HideInInspector] public Image sHeadIcon;
        [HideInInspector] public Image hastovalue;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text hasTxt;
        [HideInInspector] public Text sName;
        [HideInInspector] public Text online;
        [HideInInspector] public Text scost_count;
        [HideInInspector] public Text scost_count1;
        [HideInInspector] public Text scost_count2;
        [HideInInspector] public Text log;
        [HideInInspector] public Text btn;
        [HideInInspector] public Text title_Txt;
        /// <summary>
        /// Paths are relative to the passed transform, and nested ones such as
        /// SHeadBg/TitleIcon/Title_Txt go through parent objects; a renamed or missing child makes
        /// Find return null and the GetComponent call after it throw, so prefab and paths must
        /// change together.
        /// </summary>
        public SuzerainItemComponent(Transform transform) : base(transform)
        {
            sHeadBg = mTransform.Find("SHeadBg").GetComponent<UIExtern.S3Button>();
            clickBtn = mTransform.Find("Btn/ClickBtn").GetComponent<UIExtern.S3Button>();
            right = mTransform.Find("right").GetComponent<Image>();
            gHotIcon2 = mTransform.Find("Getcost2/GHotIcon2").GetComponent<Image>();
            getcost2 = mTransform.Find("Getcost2").GetComponent<Image>();
            getcost1 = mTransform.Find("Getcost1").GetComponent<Image>();
            hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
            hot = mTransform.Find("Hot").GetComponent<Image>();
            gHotIcon1 = mTransform.Find("Getcost1/GHotIcon1").GetComponent<Image>();
            titleIcon = mTransform.Find("SHeadBg/TitleIcon").GetComponent<Image>();
            sKuang = mTransform.Find("SHeadBg/SKuang").GetComponent<Image>();
            sHeadIcon = mTransform.Find("SHeadBg/SHeadIcon").GetComponent<Image>();
            hastovalue = mTransform.Find("Hastovalue").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            hasTxt = mTransform.Find("Hastovalue/HasTxt").GetComponent<Text>();
            sName = mTransform.Find("SName").GetComponent<Text>();
            online = mTransform.Find("online").GetComponent<Text>();
            scost_count = mTransform.Find("scost_count").GetComponent<Text>();
            scost_count1 = mTransform.Find("scost_count1").GetComponent<Text>();
            scost_count2 = mTransform.Find("scost_count2").GetComponent<Text>();
            log = mTransform.Find("Log").GetComponent<Text>();
            // btn is the Text on the Btn node, while clickBtn is the S3Button on its child
            // ClickBtn.
            btn = mTransform.Find("Btn").GetComponent<Text>();
            title_Txt = mTransform.Find("SHeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
        }
    }
}
