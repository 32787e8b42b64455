/*
 * Binds the named children of an encounter popup prefab to fields, so window code can reach its
 * buttons, images, texts and container objects without searching the hierarchy again. All lookups
 * happen once, in the constructor, against the transform handed to the base class, and the fields
 * hold the references after that. The paths mirror the prefab layout: nearly everything lives
 * under MainArea, the prize scroll list sits under prizeGroup/Viewport/Content, and the draw pool
 * with its selection background and arrow sits under DrawPrizePool.
 */
using Google.Protobuf.Collections;
using HotUpdate.UIExtern;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EncounterComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector keeps these public fields out of the Unity Inspector; none of them is
        /// filled by serialization, each is set by the constructor below.
        /// </summary>
        [HideInInspector]
        public S3Button blackMask;

        [HideInInspector]
        public S3Button closeBtn;

        [HideInInspector]
        public S3Button gotoBtn;

        [HideInInspector]
        public Image selectedBg;

        [HideInInspector]
        public Image viewport;

        [HideInInspector]
        public Image descBg;

        [HideInInspector]
        public Image adIcon;

        [HideInInspector]
        public Image arrow;

        [HideInInspector]
        public Image drawCenterBg;

        [HideInInspector]
        public Image tipBg;

        [HideInInspector]
        public Image icon;

        [HideInInspector]
        public Image mainArea;

        [HideInInspector]
        public Text timeTxt;

        [HideInInspector]
        public Text titleTxt;

        [HideInInspector]
        public Text descTxt;

        [HideInInspector]
        public Text tipTxt;

        [HideInInspector]
        public Text gotoTxt;

        [HideInInspector]
        public GameObject bossPane;

        [HideInInspector]
        public GameObject prizeGroup;

        [HideInInspector]
        public GameObject content;

        [HideInInspector]
        public GameObject drawPrizePool;

        [HideInInspector]
        public GameObject prizeContent;

        public EncounterComponent(Transform transform) : base(transform)
        {
            // Each path is resolved relative to mTransform with Transform.Find, which returns null
            // for a missing child. Renaming or moving any of these prefab objects therefore makes
            // the chained GetComponent or gameObject access throw during construction. The Image
            // and Text lookups also need that component type on the found object.
            blackMask = mTransform.Find("BlackMask").GetComponent<S3Button>();
            closeBtn = mTransform.Find("MainArea/closeBtn").GetComponent<S3Button>();
            gotoBtn = mTransform.Find("MainArea/gotoBtn").GetComponent<S3Button>();
            selectedBg = mTransform.Find("MainArea/DrawPrizePool/selectedBg").GetComponent<Image>();
            viewport = mTransform.Find("MainArea/prizeGroup/Viewport").GetComponent<Image>();
            descBg = mTransform.Find("MainArea/descTxt/descBg").GetComponent<Image>();
            adIcon = mTransform.Find("MainArea/gotoBtn/adIcon").GetComponent<Image>();
            arrow = mTransform.Find("MainArea/DrawPrizePool/selectedBg/arrow").GetComponent<Image>();
            drawCenterBg = mTransform.Find("MainArea/DrawPrizePool/drawCenterBg").GetComponent<Image>();
            tipBg = mTransform.Find("MainArea/tipBg").GetComponent<Image>();
            icon = mTransform.Find("MainArea/Icon").GetComponent<Image>();
            // MainArea is read as an Image and is also the parent of nearly every other path
            // looked up here.
            mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            timeTxt = mTransform.Find("MainArea/timeTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("MainArea/titleTxt").GetComponent<Text>();
            descTxt = mTransform.Find("MainArea/descTxt").GetComponent<Text>();
            tipTxt = mTransform.Find("MainArea/tipBg/tipTxt").GetComponent<Text>();
            gotoTxt = mTransform.Find("MainArea/gotoBtn/gotoTxt").GetComponent<Text>();
            bossPane = mTransform.Find("MainArea/BossPane").gameObject;
            prizeGroup = mTransform.Find("MainArea/prizeGroup").gameObject;
            content = mTransform.Find("MainArea/prizeGroup/Viewport/Content").gameObject;
            drawPrizePool = mTransform.Find("MainArea/DrawPrizePool").gameObject;
            prizeContent = mTransform.Find("MainArea/DrawPrizePool/PrizeContent").gameObject;
        }
    }
}
