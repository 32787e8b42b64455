/*
 * Binds the dungeon-ring ranking panel's widgets. The constructor follows fixed child paths under
 * mTransform and stores each found node's S3Button, Image or Text component, or the node's
 * GameObject, in a public field. Callers then read and drive the panel only through these fields.
 * The class keeps no other state and does no layout or data work. Transform.Find matches each path
 * exactly, so renaming or moving a node in the hierarchy breaks the matching line.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonRingRankComponent : ComponentBase
    {
        /// <summary>
        /// Six S3Button handles. head_BgImg is a button even though its node name ends in Img, so
        /// the Head_BgImg node must carry an S3Button; otherwise GetComponent leaves the field
        /// null.
        /// </summary>
        [HideInInspector] public S3Button help_Btn;
        [HideInInspector] public S3Button quiBtn;
        [HideInInspector] public S3Button rankBtn;
        [HideInInspector] public S3Button check_Btn;
        [HideInInspector] public S3Button head_BgImg;
        [HideInInspector] public S3Button returnBtn;

        [HideInInspector] public Image bigBg;
        [HideInInspector] public Image valueImg;
        [HideInInspector] public Image headImg;
        [HideInInspector] public Image rankImg;
        [HideInInspector] public Image gradientImg;

        /// <summary>
        /// The sixteen Text fields are in no set order; their paths place them in groups.
        /// RankTitleTxt1–3 sit under Rank_Grp/rankTopBg, TimeTxt, TimeDesTxt and RanTxt under
        /// Top_Grp, and the rank, name and empty-rank texts under MyRank_Grp/MyRanktem.
        /// </summary>
        [HideInInspector] public Text rankTitleTxt3;
        [HideInInspector] public Text group_Txt;
        [HideInInspector] public Text warnTxt;
        [HideInInspector] public Text nameTxt;
        [HideInInspector] public Text emptyRank;
        [HideInInspector] public Text otherRankTxt;
        [HideInInspector] public Text rankTxt3;
        [HideInInspector] public Text rankTxt2;
        [HideInInspector] public Text rankTitleTxt2;
        [HideInInspector] public Text rankTxt1;
        [HideInInspector] public Text ranTxt;
        [HideInInspector] public Text timeDesTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text rankTitleTxt1;
        [HideInInspector] public Text valueTxt;
        [HideInInspector] public Text returnDesTxt;

        /// <summary>
        /// These are whole nodes rather than components. rankList is a child of rank_Grp, so
        /// deactivating rank_Grp also hides rankList.
        /// </summary>
        [HideInInspector] public GameObject rank_Grp;
        [HideInInspector] public GameObject myRank_Grp;
        [HideInInspector] public GameObject rankList;

        /// <summary>
        /// The base constructor runs before this body, and every lookup below goes through the
        /// inherited mTransform. The lookups don't depend on each other, so their order doesn't
        /// matter. A missing path makes Find return null, and the chained call then throws
        /// NullReferenceException and aborts construction. A node that exists but lacks the
        /// requested component leaves its field null.
        /// </summary>
        public DungeonRingRankComponent(Transform transform) : base(transform)
        {
            help_Btn = mTransform.Find("MainArea/TopContainer/Top_Ima/Help_Btn").GetComponent<S3Button>();
            quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
            rankBtn = mTransform.Find("MainArea/Container/Top_Grp/RankBtn").GetComponent<S3Button>();
            check_Btn = mTransform.Find("MainArea/Container/Top_Grp/Check_Btn").GetComponent<S3Button>();
            head_BgImg = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/Head_BgImg").GetComponent<S3Button>();
            returnBtn = mTransform.Find("MainArea/BotContainer/ReturnBtn").GetComponent<S3Button>();

            bigBg = mTransform.Find("MainArea/BigBg").GetComponent<Image>();
            valueImg = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/ValueImg").GetComponent<Image>();
            headImg = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/HeadImg").GetComponent<Image>();
            rankImg = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/RankImg").GetComponent<Image>();
            gradientImg = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/GradientImg").GetComponent<Image>();

            rankTitleTxt3 = mTransform.Find("MainArea/Container/Rank_Grp/rankTopBg/RankTitleTxt3").GetComponent<Text>();
            group_Txt = mTransform.Find("MainArea/TopContainer/Top_Ima/Group_Txt").GetComponent<Text>();
            warnTxt = mTransform.Find("MainArea/Container/WarnTxt").GetComponent<Text>();
            nameTxt = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/NameTxt").GetComponent<Text>();
            emptyRank = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/EmptyRank").GetComponent<Text>();
            otherRankTxt = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/OtherRankTxt").GetComponent<Text>();
            rankTxt3 = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/RankTxt3").GetComponent<Text>();
            rankTxt2 = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/RankTxt2").GetComponent<Text>();
            rankTitleTxt2 = mTransform.Find("MainArea/Container/Rank_Grp/rankTopBg/RankTitleTxt2").GetComponent<Text>();
            rankTxt1 = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/RankTxt1").GetComponent<Text>();
            ranTxt = mTransform.Find("MainArea/Container/Top_Grp/RanTxt").GetComponent<Text>();
            timeDesTxt = mTransform.Find("MainArea/Container/Top_Grp/TimeDesTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("MainArea/Container/Top_Grp/TimeTxt").GetComponent<Text>();
            rankTitleTxt1 = mTransform.Find("MainArea/Container/Rank_Grp/rankTopBg/RankTitleTxt1").GetComponent<Text>();
            // ValueTxt is nested inside ValueImg, so its path runs through that image's node.
            valueTxt = mTransform.Find("MainArea/Container/MyRank_Grp/MyRanktem/ValueImg/ValueTxt").GetComponent<Text>();
            returnDesTxt = mTransform.Find("MainArea/BotContainer/ReturnDesTxt").GetComponent<Text>();

            // .gameObject is taken with no component lookup, so these three only need their nodes
            // to exist.
            rank_Grp = mTransform.Find("MainArea/Container/Rank_Grp").gameObject;
            myRank_Grp = mTransform.Find("MainArea/Container/MyRank_Grp").gameObject;
            rankList = mTransform.Find("MainArea/Container/Rank_Grp/RankList").gameObject;
        }
    }
}
