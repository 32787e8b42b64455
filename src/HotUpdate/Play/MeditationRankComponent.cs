/*
 * Binds the meditation ranking screen. It has a ScrollView whose Viewport/Content holds the list,
 * and a MyRankBg block for the player's own entry: head, frame, title, rank icon, name and score.
 * Column heading texts sit at the root, and a BotContainer holds the back button. The constructor
 * resolves every reference by path under mTransform and keeps no other state. Inside MyRank the
 * child names match those of a single ranking row, such as HeadBg/HeadPhoto/Kuang and
 * RankIcon/RankNum.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationRankComponent : ComponentBase
    {
        [HideInInspector] public S3Button goBack_Btn;

        [HideInInspector] public Image bg;

        [HideInInspector] public Image bot_Bg;

        [HideInInspector] public Image score;

        [HideInInspector] public Image title;

        [HideInInspector] public Image kuang;

        [HideInInspector] public Image headPhoto;

        [HideInInspector] public Image headBg;

        [HideInInspector] public Image rankIcon;

        [HideInInspector] public Image diwen;

        [HideInInspector] public Image colorBg;

        [HideInInspector] public Image di;

        [HideInInspector] public Image goBack_icon;

        [HideInInspector] public Image myRankBg;

        [HideInInspector] public Image image;

        [HideInInspector] public Image viewport;

        [HideInInspector] public Image myRank;

        [HideInInspector] public Image MeditationRankImageI;

        [HideInInspector] public Text historyTxt;

        [HideInInspector] public Text rankTxt;

        [HideInInspector] public Text nameTxt;

        [HideInInspector] public Text name_Txt;

        [HideInInspector] public Text scoreTxt;

        [HideInInspector] public Text titleTxt;

        [HideInInspector] public Text rankNum;

        [HideInInspector] public Text emptyTxt;

        [HideInInspector] public Text titleTitleTxtT;

        [HideInInspector] public GameObject scrollView;

        [HideInInspector] public GameObject content;

        [HideInInspector] public GameObject botContainer;

        public MeditationRankComponent(Transform transform) : base(transform)
        {
            // goBack_Btn gets no handler here; the screen's owner wires it. Its icon goBack_icon
            // is a child of the button, so both paths start with BotContainer/GoBack_Btn.
            goBack_Btn = mTransform.Find("BotContainer/GoBack_Btn").GetComponent<S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            bot_Bg = mTransform.Find("BotContainer/Bot_Bg").GetComponent<Image>();
            // score is the image that holds scoreTxt; both lie under MyRankBg/MyRank/Score.
            score = mTransform.Find("MyRankBg/MyRank/Score").GetComponent<Image>();
            title = mTransform.Find("MyRankBg/MyRank/HeadBg/title").GetComponent<Image>();
            kuang = mTransform.Find("MyRankBg/MyRank/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            headPhoto = mTransform.Find("MyRankBg/MyRank/HeadBg/HeadPhoto").GetComponent<Image>();
            headBg = mTransform.Find("MyRankBg/MyRank/HeadBg").GetComponent<Image>();
            rankIcon = mTransform.Find("MyRankBg/MyRank/RankIcon").GetComponent<Image>();
            diwen = mTransform.Find("MyRankBg/MyRank/Diwen").GetComponent<Image>();
            colorBg = mTransform.Find("MyRankBg/MyRank/ColorBg").GetComponent<Image>();
            di = mTransform.Find("MyRankBg/MyRank/Di").GetComponent<Image>();
            goBack_icon = mTransform.Find("BotContainer/GoBack_Btn/GoBack_icon").GetComponent<Image>();
            myRankBg = mTransform.Find("MyRankBg").GetComponent<Image>();
            image = mTransform.Find("Image").GetComponent<Image>();
            viewport = mTransform.Find("ScrollView/Viewport").GetComponent<Image>();
            myRank = mTransform.Find("MyRankBg/MyRank").GetComponent<Image>();
            // image and MeditationRankImageI are both found at the same path, Image, so they are
            // two references to one component.
            MeditationRankImageI = mTransform.Find("Image").GetComponent<Image>();
            // historyTxt, rankTxt, nameTxt and titleTxt are found directly under the root, outside
            // MyRankBg. name_Txt and scoreTxt, by contrast, belong to the player's own entry.
            historyTxt = mTransform.Find("HistoryTxt").GetComponent<Text>();
            rankTxt = mTransform.Find("RankTxt").GetComponent<Text>();
            nameTxt = mTransform.Find("NameTxt").GetComponent<Text>();
            name_Txt = mTransform.Find("MyRankBg/MyRank/Name_Txt").GetComponent<Text>();
            scoreTxt = mTransform.Find("MyRankBg/MyRank/Score/ScoreTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("TitleTxt").GetComponent<Text>();
            rankNum = mTransform.Find("MyRankBg/MyRank/RankIcon/RankNum").GetComponent<Text>();
            // emptyTxt sits inside MyRank, next to the name and score texts, so it belongs to the
            // player's own entry block.
            emptyTxt = mTransform.Find("MyRankBg/MyRank/EmptyTxt").GetComponent<Text>();
            // titleTitleTxtT is the text under MyRankBg/MyRank/HeadBg/title, separate from the
            // screen-level titleTxt found at TitleTxt.
            titleTitleTxtT = mTransform.Find("MyRankBg/MyRank/HeadBg/title/titleTxt").GetComponent<Text>();
            scrollView = mTransform.Find("ScrollView").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
            botContainer = mTransform.Find("BotContainer").gameObject;
        }
    }
}
