/*
 * Caches the controls of a screen that shows three arena entries inside a scrolling Container,
 * plus an info button, a quit button and two root images. The constructor passes the transform to
 * ComponentBase and fills each public field once from mTransform by a fixed path. Di and Bg are
 * found at the root; every other path lies under MainArea.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GodsFightMainComponent:ComponentBase
    {
        [HideInInspector]
        public S3Button infoBtn;
        [HideInInspector]
        public S3Button arenaItem1;
        [HideInInspector]
        public S3Button arenaItem2;
        [HideInInspector]
        public S3Button arenaItem3;
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image SmallTitleHDI;
        [HideInInspector]
        public Image SmallTitleHDI1;
        [HideInInspector]
        public Text titleTxt;
        [HideInInspector]
        public GameObject mainArea;
        [HideInInspector]
        public GameObject topContainer;
        [HideInInspector]
        public GameObject container;
        [HideInInspector]
        public GameObject viewport;
        [HideInInspector]
        public GameObject content;
        /// <summary>
        /// A path with no matching node makes Find return null, and the chained call throws
        /// NullReferenceException, so later fields stay unset. A node that lacks the requested
        /// component leaves its field null instead.
        /// </summary>
        public GodsFightMainComponent(Transform transform) : base(transform)
        {
            infoBtn = mTransform.Find("MainArea/TopContainer/InfoBtn").GetComponent<S3Button>();
            // The three arena buttons are bound by fixed names, so a fourth entry in the hierarchy
            // would need its own field and lookup here.
            arenaItem1 = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem1").GetComponent<S3Button>();
            arenaItem2 = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem2").GetComponent<S3Button>();
            arenaItem3 = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem3").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/QuitBtn").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            // hD, SmallTitleHDI and SmallTitleHDI1 are the HD images under ArenaItem1, ArenaItem2
            // and ArenaItem3 in that order; the field names don't carry the item index, so match
            // them by path.
            hD = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem1/BigTitle/SmallTitle/HD").GetComponent<Image>();
            SmallTitleHDI = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem2/BigTitle/SmallTitle/HD").GetComponent<Image>();
            SmallTitleHDI1 = mTransform.Find("MainArea/Container/Viewport/Content/ArenaItem3/BigTitle/SmallTitle/HD").GetComponent<Image>();
            titleTxt = mTransform.Find("MainArea/TopContainer/TitleTxt").GetComponent<Text>();
            mainArea = mTransform.Find("MainArea").gameObject;
            topContainer = mTransform.Find("MainArea/TopContainer").gameObject;
            container = mTransform.Find("MainArea/Container").gameObject;
            viewport = mTransform.Find("MainArea/Container/Viewport").gameObject;
            content = mTransform.Find("MainArea/Container/Viewport/Content").gameObject;
        }
        
    }
}
