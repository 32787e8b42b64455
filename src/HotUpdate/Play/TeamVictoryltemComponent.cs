/*
 * Binds one player entry of the victory screen to typed fields, with every path relative to that
 * entry's root. The constructor passes the root to ComponentBase and resolves the nodes through
 * the inherited mTransform. A missing node makes the lookup throw and leaves the later fields
 * unset. The head graphics and the title label are nested under HeadBg, and the prize and pass
 * labels sit under TeamPrize and PassIma.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamVictoryltemComponent: ComponentBase
    {
        [HideInInspector]
        public S3Button headBg;
        [HideInInspector]
        public S3Button teamPrize;
        [HideInInspector]
        public Image headIcon;
        [HideInInspector]
        public Image kuang;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image teamPrizeIcon;
        [HideInInspector]
        public Image passIma;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text teamPrizeTxt;
        [HideInInspector]
        public Text teamPrizeNumTxt;
        [HideInInspector]
        public Text passTxt;
        [HideInInspector]
        public GameObject group;
        [HideInInspector]
        public GameObject dropPrize;
        
        public TeamVictoryltemComponent(Transform transform)
        : base(transform)
        {
            headBg = mTransform.Find(@"HeadBg").GetComponent<S3Button>();
            teamPrize = mTransform.Find(@"TeamPrize").GetComponent<S3Button>();
            headIcon = mTransform.Find(@"HeadBg/HeadIcon").GetComponent<Image>();
            kuang = mTransform.Find(@"HeadBg/Kuang").GetComponent<Image>();
            titleIcon = mTransform.Find(@"HeadBg/TitleIcon").GetComponent<Image>();
            // viewport is the Image on Group/Viewport, and dropPrize is its child, so the drop
            // node's path runs through both group and viewport.
            viewport = mTransform.Find(@"Group/Viewport").GetComponent<Image>();
            line = mTransform.Find(@"Line").GetComponent<Image>();
            teamPrizeIcon = mTransform.Find(@"TeamPrize/TeamPrizeIcon").GetComponent<Image>();
            passIma = mTransform.Find(@"PassIma").GetComponent<Image>();
            // title_Txt is a child of the TitleIcon image, so it is hidden whenever titleIcon's
            // node is deactivated.
            title_Txt = mTransform.Find(@"HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            name = mTransform.Find(@"Name").GetComponent<Text>();
            teamPrizeTxt = mTransform.Find(@"TeamPrizeTxt").GetComponent<Text>();
            teamPrizeNumTxt = mTransform.Find(@"TeamPrize/TeamPrizeNumTxt").GetComponent<Text>();
            passTxt = mTransform.Find(@"PassIma/PassTxt").GetComponent<Text>();
              group = mTransform.Find(@"Group").gameObject;
              dropPrize = mTransform.Find(@"Group/Viewport/DropPrize").gameObject;
        }
    }
    }
