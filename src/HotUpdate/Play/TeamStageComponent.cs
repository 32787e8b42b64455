/*
 * Binds the team stage screen's controls to typed fields: buttons as S3Button, graphics as Image,
 * labels as Text and grouping nodes as GameObject. The constructor gives the root Transform to
 * ComponentBase and then resolves every path under Container through the inherited mTransform, in
 * declaration order by type. Lookups reach into nested groups such as PrizeGroup, DropGroup and a
 * TeamPlayerItem under Team, so renaming or moving any of these nodes in the prefab breaks
 * construction. Nothing here adds listeners or sets text, and the fields are filled only in the
 * constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamStageComponent: ComponentBase
    {
        /// <summary>
        /// The buttons sit directly under Container, except teamPrize and buffInfoBtn, which live
        /// in PrizeGroup.
        /// </summary>
        [HideInInspector]
        public S3Button chatBtn;
        [HideInInspector]
        public S3Button quitBtn;
        [HideInInspector]
        public S3Button callBtn;
        [HideInInspector]
        public S3Button jionRoomBtn;
        [HideInInspector]
        public S3Button teamPrize;
        [HideInInspector]
        public S3Button challengeBtn;
        [HideInInspector]
        public S3Button buffInfoBtn;
        [HideInInspector]
        public S3Button infoBtn;
        [HideInInspector]
        public S3Button fastBtn;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image line;
        [HideInInspector]
        public Image privateToggle;
        /// <summary>
        /// viewport is taken as an Image on the DropGroup viewport node, the same node that
        /// dropPrize's path passes through.
        /// </summary>
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image autoToggle;
        [HideInInspector]
        public Image teamPrizeIcon;
        [HideInInspector]
        public Image passIma;
        /// <summary>
        /// HotHotIconI and HotHotIconI1 are found with the same path, so they reference the same
        /// Image; HeadBgTitleIconI1 sits beside it under the same PlayerGroup.
        /// </summary>
        [HideInInspector]
        public Image HotHotIconI;
        [HideInInspector]
        public Image HeadBgTitleIconI1;
        [HideInInspector]
        public Image HotHotIconI1;
        [HideInInspector]
        public Text fastBtnTxt;
        [HideInInspector]
        public Text privateTips;
        [HideInInspector]
        public Text callBtnTxt;
        [HideInInspector]
        public Text jionRoomBtnTxt;
        [HideInInspector]
        public Text autoTips;
        [HideInInspector]
        public Text tips;
        [HideInInspector]
        public Text challengeBtnTxt;
        [HideInInspector]
        public Text buffTips2;
        [HideInInspector]
        public Text buffTips1;
        [HideInInspector]
        public Text passTxt;
        [HideInInspector]
        public Text teamPrizeNumTxt;
        [HideInInspector]
        public Text teamPrizeTxt;
        [HideInInspector]
        public Text dropPrizeTxt;
        [HideInInspector]
        public Text layerTxt;
        [HideInInspector]
        public Text title;
        [HideInInspector]
        public GameObject team;
        [HideInInspector]
        public GameObject dropPrize;
        [HideInInspector]
        public GameObject dropGroup;
        [HideInInspector]
        public GameObject bind;
        [HideInInspector]
        public GameObject layerGroup;
        
        /// <summary>
        /// If any node is absent, Find returns null and the following GetComponent or gameObject
        /// access throws, ending construction with the later fields still unset. A node that exists
        /// but lacks the component instead leaves only that field comparing equal to null.
        /// </summary>
        public TeamStageComponent(Transform transform)
        : base(transform)
        {
            chatBtn = mTransform.Find(@"Container/ChatBtn").GetComponent<S3Button>();
            quitBtn = mTransform.Find(@"Container/QuitBtn").GetComponent<S3Button>();
            callBtn = mTransform.Find(@"Container/CallBtn").GetComponent<S3Button>();
            jionRoomBtn = mTransform.Find(@"Container/JionRoomBtn").GetComponent<S3Button>();
            teamPrize = mTransform.Find(@"Container/PrizeGroup/TeamPrize").GetComponent<S3Button>();
            challengeBtn = mTransform.Find(@"Container/ChallengeBtn").GetComponent<S3Button>();
            buffInfoBtn = mTransform.Find(@"Container/PrizeGroup/BuffInfoBtn").GetComponent<S3Button>();
            infoBtn = mTransform.Find(@"Container/InfoBtn").GetComponent<S3Button>();
            fastBtn = mTransform.Find(@"Container/FastBtn").GetComponent<S3Button>();
            hD = mTransform.Find(@"Container/ChallengeBtn/Bind/HD").GetComponent<Image>();
            line = mTransform.Find(@"Container/Line").GetComponent<Image>();
            // The toggle images are children of their tip labels, so privateToggle and autoToggle
            // follow privateTips and autoTips when those labels are moved or deactivated.
            privateToggle = mTransform.Find(@"Container/PrivateTips/PrivateToggle").GetComponent<Image>();
            viewport = mTransform.Find(@"Container/PrizeGroup/DropGroup/Viewport").GetComponent<Image>();
            autoToggle = mTransform.Find(@"Container/AutoTips/AutoToggle").GetComponent<Image>();
            teamPrizeIcon = mTransform.Find(@"Container/PrizeGroup/TeamPrize/TeamPrizeIcon").GetComponent<Image>();
            passIma = mTransform.Find(@"Container/PrizeGroup/PassIma").GetComponent<Image>();
            // These three lookups reach into the TeamPlayerItem node under Team, so they bind the
            // graphics of the one item that Find resolves, not one set per player.
            HotHotIconI = mTransform.Find(@"Container/Team/TeamPlayerItem/PlayerGroup/Hot/HotIcon").GetComponent<Image>();
            HeadBgTitleIconI1 = mTransform.Find(@"Container/Team/TeamPlayerItem/PlayerGroup/HeadBg/TitleIcon").GetComponent<Image>();
            HotHotIconI1 = mTransform.Find(@"Container/Team/TeamPlayerItem/PlayerGroup/Hot/HotIcon").GetComponent<Image>();
            fastBtnTxt = mTransform.Find(@"Container/FastBtn/FastBtnTxt").GetComponent<Text>();
            // privateTips and autoTips are the Text on the same nodes that parent the toggles
            // found above.
            privateTips = mTransform.Find(@"Container/PrivateTips").GetComponent<Text>();
            callBtnTxt = mTransform.Find(@"Container/CallBtn/CallBtnTxt").GetComponent<Text>();
            jionRoomBtnTxt = mTransform.Find(@"Container/JionRoomBtn/JionRoomBtnTxt").GetComponent<Text>();
            autoTips = mTransform.Find(@"Container/AutoTips").GetComponent<Text>();
            tips = mTransform.Find(@"Container/Tips").GetComponent<Text>();
            challengeBtnTxt = mTransform.Find(@"Container/ChallengeBtn/ChallengeBtnTxt").GetComponent<Text>();
            buffTips2 = mTransform.Find(@"Container/PrizeGroup/BuffTips2").GetComponent<Text>();
            buffTips1 = mTransform.Find(@"Container/PrizeGroup/BuffTips1").GetComponent<Text>();
            passTxt = mTransform.Find(@"Container/PrizeGroup/PassIma/PassTxt").GetComponent<Text>();
            teamPrizeNumTxt = mTransform.Find(@"Container/PrizeGroup/TeamPrize/TeamPrizeNumTxt").GetComponent<Text>();
            teamPrizeTxt = mTransform.Find(@"Container/PrizeGroup/TeamPrizeTxt").GetComponent<Text>();
            dropPrizeTxt = mTransform.Find(@"Container/PrizeGroup/DropPrizeTxt").GetComponent<Text>();
            layerTxt = mTransform.Find(@"Container/PrizeGroup/LayerBg/LayerTxt").GetComponent<Text>();
            title = mTransform.Find(@"Container/Title").GetComponent<Text>();
              // team, dropGroup, layerGroup and bind are kept as GameObjects; bind is the parent
              // of the hD image, and dropPrize is the node under the DropGroup viewport.
              team = mTransform.Find(@"Container/Team").gameObject;
              dropPrize = mTransform.Find(@"Container/PrizeGroup/DropGroup/Viewport/DropPrize").gameObject;
              dropGroup = mTransform.Find(@"Container/PrizeGroup/DropGroup").gameObject;
              bind = mTransform.Find(@"Container/ChallengeBtn/Bind").gameObject;
              layerGroup = mTransform.Find(@"Container/LayerGroup").gameObject;
        }
    }
    }
