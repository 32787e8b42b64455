/*
 * Caches the controls of a ranking pop-up: a root mask_btn, and under PopArea a tab strip with a
 * ToggleGroupEX, a RankingView list, a ScoreView and a NunPlay tip. The ScoreView's MyScore entry
 * holds one fully expanded GodsFightCommonItem. The constructor passes the transform to
 * ComponentBase and assigns each public field once from mTransform by a fixed path, taking a
 * component or the bare GameObject. Most Image and Text fields point into that single item, so
 * they describe one row, not the rows of the list. Several fields share a path and so hold the
 * same object.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GodsFightRankComponent:ComponentBase
    {
        [HideInInspector]
        public S3Button mask_btn;
        /// <summary>
        /// S3Button on the GodsFightCommonItem node inside MyScore; every field whose path passes
        /// through MyScore/GodsFightCommonItem is a descendant of this node, so deactivating it
        /// hides them all.
        /// </summary>
        [HideInInspector]
        public S3Button godsFightCommonItem;
        [HideInInspector]
        public S3Button close;
        [HideInInspector]
        public Image colorBg;
        [HideInInspector]
        public Image kuang;
        /// <summary>
        /// kuang sits below headPhoto, which sits below headBg, so the three images are nested
        /// rather than siblings.
        /// </summary>
        [HideInInspector]
        public Image headPhoto;
        [HideInInspector]
        public Image headBg;
        /// <summary>
        /// Child of the Bg_Ima node whose Image is in bg_Ima, under Tab rather than under the score
        /// item.
        /// </summary>
        [HideInInspector]
        public Image bg_Di_Ima;
        [HideInInspector]
        public Image rankIcon;
        [HideInInspector]
        public Image diwen;
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image bg_Ima;
        /// <summary>
        /// The Bg image inside the score item, not the tab background held in bg_Ima; the two names
        /// differ only by suffix.
        /// </summary>
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image titleIcon;
        [HideInInspector]
        public Image selectEff1;
        [HideInInspector]
        public Image popArea;
        /// <summary>
        /// Image on the MyScore node, the parent of godsFightCommonItem.
        /// </summary>
        [HideInInspector]
        public Image myScore;
        [HideInInspector]
        public Image slider_Ima;
        [HideInInspector]
        public Image selectKuang;
        /// <summary>
        /// hD, ToggleHDI and ToggleHDI1 all resolve PopArea/Tab/LabelBtn_ToggleGroup/Toggle/HD, so
        /// they are one Image under three names. Transform.Find takes the first child matching each
        /// segment, so if there are several siblings named Toggle, all three land on the first one.
        /// </summary>
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image nunPlay;
        /// <summary>
        /// Image on the RankingView's Viewport; the Image on the ScoreView's Viewport is held in
        /// ScoreViewViewportI.
        /// </summary>
        [HideInInspector]
        public Image viewport;
        [HideInInspector]
        public Image selectEff;
        [HideInInspector]
        public Image ScoreViewViewportI;
        [HideInInspector]
        public Image ToggleHDI;
        [HideInInspector]
        public Image ToggleHDI1;
        [HideInInspector]
        public Text guildName;
        /// <summary>
        /// txt, ToggleTxtT and ToggleTxtT1 all resolve the same Toggle/Txt path, so they share one
        /// Text and a write through any of them shows through the others.
        /// </summary>
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text scoreCount_Txt;
        [HideInInspector]
        public Text scoreTitle_Txt;
        /// <summary>
        /// Text on the item's TitleIcon, while title_txt is the heading directly under PopArea; the
        /// two names differ only in the case of one letter.
        /// </summary>
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text otherTitle_Txt;
        [HideInInspector]
        public Text title_txt;
        [HideInInspector]
        public Text name_Txt;
        /// <summary>
        /// Child of the RankIcon node whose Image is in rankIcon.
        /// </summary>
        [HideInInspector]
        public Text rankNum;
        /// <summary>
        /// Child of the NunPlay node whose Image is in nunPlay.
        /// </summary>
        [HideInInspector]
        public Text tips;
        [HideInInspector]
        public Text otherCount_Txt;
        [HideInInspector]
        public Text ToggleTxtT;
        [HideInInspector]
        public Text ToggleTxtT1;
        [HideInInspector]
        public GameObject score;
        /// <summary>
        /// Content under the RankingView's Viewport; the Content under the ScoreView's Viewport is
        /// held in ViewportContent.
        /// </summary>
        [HideInInspector]
        public GameObject content;
        [HideInInspector]
        public GameObject scoreView;
        [HideInInspector]
        public GameObject rankingView;
        [HideInInspector]
        public GameObject slider;
        [HideInInspector]
        public GameObject tab;
        [HideInInspector]
        public GameObject select;
        [HideInInspector]
        public GameObject killCount;
        /// <summary>
        /// toggle, LabelBtn_ToggleGroupToggle and LabelBtn_ToggleGroupToggle1 are the same
        /// GameObject, for the same reason as the three HD images.
        /// </summary>
        [HideInInspector]
        public GameObject toggle;
        [HideInInspector]
        public GameObject ViewportContent;
        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggle;
        [HideInInspector]
        public GameObject LabelBtn_ToggleGroupToggle1;
        [HideInInspector]
        public ToggleGroupEX labelBtn_ToggleGroup;
        /// <summary>
        /// Find returns null for a path with no matching node, and the chained GetComponent or
        /// gameObject then throws NullReferenceException, leaving all later fields unset. A found
        /// node that lacks the component yields a null field without an error. So a renamed node
        /// anywhere under PopArea stops construction at its lookup.
        /// </summary>
        public GodsFightRankComponent(Transform transform) : base(transform)
        {
            // Found at the root rather than under PopArea, so it is outside the panel node and is
            // not deactivated when only PopArea is.
            mask_btn = mTransform.Find("mask_btn").GetComponent<S3Button>();
            godsFightCommonItem = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem").GetComponent<S3Button>();
            close = mTransform.Find("PopArea/close").GetComponent<S3Button>();
            colorBg = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/ColorBg").GetComponent<Image>();
            kuang = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            headPhoto = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/HeadBg/HeadPhoto").GetComponent<Image>();
            headBg = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/HeadBg").GetComponent<Image>();
            bg_Di_Ima = mTransform.Find("PopArea/Tab/Bg_Ima/Bg_Di_Ima").GetComponent<Image>();
            rankIcon = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/RankIcon").GetComponent<Image>();
            diwen = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Diwen").GetComponent<Image>();
            di = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Di").GetComponent<Image>();
            bg_Ima = mTransform.Find("PopArea/Tab/Bg_Ima").GetComponent<Image>();
            bg = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Bg").GetComponent<Image>();
            titleIcon = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/HeadBg/TitleIcon").GetComponent<Image>();
            selectEff1 = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/SelectEff1").GetComponent<Image>();
            // Image on PopArea, the parent of every other node looked up here except mask_btn.
            popArea = mTransform.Find("PopArea").GetComponent<Image>();
            myScore = mTransform.Find("PopArea/ScoreView/MyScore").GetComponent<Image>();
            slider_Ima = mTransform.Find("PopArea/Tab/Slider/Slider_Ima").GetComponent<Image>();
            selectKuang = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Select/SelectKuang").GetComponent<Image>();
            hD = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/HD").GetComponent<Image>();
            nunPlay = mTransform.Find("PopArea/NunPlay").GetComponent<Image>();
            viewport = mTransform.Find("PopArea/RankingView/Viewport").GetComponent<Image>();
            selectEff = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/SelectEff").GetComponent<Image>();
            ScoreViewViewportI = mTransform.Find("PopArea/ScoreView/Viewport").GetComponent<Image>();
            ToggleHDI = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/HD").GetComponent<Image>();
            ToggleHDI1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/HD").GetComponent<Image>();
            guildName = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/GuildName").GetComponent<Text>();
            txt = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            scoreCount_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Score/ScoreCount_Txt").GetComponent<Text>();
            scoreTitle_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Score/ScoreTitle_Txt").GetComponent<Text>();
            title_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            otherTitle_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/KillCount/OtherTitle_Txt").GetComponent<Text>();
            title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
            name_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Name_Txt").GetComponent<Text>();
            rankNum = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/RankIcon/RankNum").GetComponent<Text>();
            tips = mTransform.Find("PopArea/NunPlay/tips").GetComponent<Text>();
            otherCount_Txt = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/KillCount/OtherCount_Txt").GetComponent<Text>();
            ToggleTxtT = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            ToggleTxtT1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle/Txt").GetComponent<Text>();
            score = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Score").gameObject;
            content = mTransform.Find("PopArea/RankingView/Viewport/Content").gameObject;
            scoreView = mTransform.Find("PopArea/ScoreView").gameObject;
            rankingView = mTransform.Find("PopArea/RankingView").gameObject;
            slider = mTransform.Find("PopArea/Tab/Slider").gameObject;
            tab = mTransform.Find("PopArea/Tab").gameObject;
            select = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/Select").gameObject;
            killCount = mTransform.Find("PopArea/ScoreView/MyScore/GodsFightCommonItem/KillCount").gameObject;
            toggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            ViewportContent = mTransform.Find("PopArea/ScoreView/Viewport/Content").gameObject;
            LabelBtn_ToggleGroupToggle = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            LabelBtn_ToggleGroupToggle1 = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup/Toggle").gameObject;
            labelBtn_ToggleGroup = mTransform.Find("PopArea/Tab/LabelBtn_ToggleGroup").GetComponent<ToggleGroupEX>();
        }
        
    }
}
