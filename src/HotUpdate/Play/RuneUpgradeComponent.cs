/*
 * Collects the rune upgrade popup's widgets into fields once, in the constructor, by fixed paths
 * below mTransform. Everything except the Mask button lies under Info, and the scrolling RunePack
 * area sits inside Info/MainArea.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RuneUpgradeComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;

        [HideInInspector] public Image topBg;

        [HideInInspector] public Image light;

        [HideInInspector] public Text titleTxt;

        [HideInInspector] public Text title_Txt;

        [HideInInspector] public GameObject info;

        [HideInInspector] public GameObject effectPoint;

        [HideInInspector] public GameObject mainArea;

        [HideInInspector] public GameObject runePack;

        [HideInInspector] public GameObject viewPort;

        [HideInInspector] public GameObject content;


        /// <summary>
        /// Find matches names case-sensitively: the leaf here is lower-case content, unlike Content
        /// in the other rune components, and TitleTxt and Title_Txt are two separate nodes.
        /// </summary>
        public RuneUpgradeComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            topBg = mTransform.Find("Info/MainArea/TopBg").GetComponent<Image>();
            light = mTransform.Find("Info/MainArea/Light").GetComponent<Image>();
            titleTxt = mTransform.Find("Info/MainArea/TitleTxt").GetComponent<Text>();
            title_Txt = mTransform.Find("Info/MainArea/Title_Txt").GetComponent<Text>();
            info = mTransform.Find("Info").gameObject;
            // effectPoint sits directly under Info, beside MainArea rather than inside it.
            effectPoint = mTransform.Find("Info/EffectPoint").gameObject;
            mainArea = mTransform.Find("Info/MainArea").gameObject;
            runePack = mTransform.Find("Info/MainArea/RunePack").gameObject;
            viewPort = mTransform.Find("Info/MainArea/RunePack/ViewPort").gameObject;
            content = mTransform.Find("Info/MainArea/RunePack/ViewPort/content").gameObject;
        }
    }
}
