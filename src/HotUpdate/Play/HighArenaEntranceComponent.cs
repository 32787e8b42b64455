/*
 * Gathers the controls of a high-arena entrance screen into public fields. Nearly everything lives
 * under Container. There is a set of menu buttons: level reward, rank reward, rank, shop, record,
 * help, quit, and two reward buttons. An enter block holds its button, a timer text and player
 * icons. A content/iconbg card shows level, title, name, time, total score, stars, victories and a
 * protectScore progress bar. A full-screen bg sits beside Container at the root. The constructor
 * resolves each field once by path from mTransform; it sets no values and adds no listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaEntranceComponent : ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button enterBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button levelRewardBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button quitBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button helpBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button recordBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button rankRewardBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button rankBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button shopBtn;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button rewardBtn2;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button rewardBtn;
        /// <summary>
        /// bg is the root-level node named bg, while ContainerBgI is Container/bg. The child name
        /// is the same but the parents differ, so the two fields hold different Images.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image bg;
        /// <summary>
        /// hD is an Image nested in LevelRewardBtn, next to that button's icon and txt children.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Image levelbg;
        [HideInInspector]
        public UnityEngine.UI.Image level;
        [HideInInspector]
        public UnityEngine.UI.Image iconbg;
        [HideInInspector]
        public UnityEngine.UI.Image progress;
        [HideInInspector]
        public UnityEngine.UI.Image line;
        /// <summary>
        /// icon is rewardBtn's icon, not the card's icon. The iconbg card's icon is iconbgIconI,
        /// and rewardBtn2's icon is rewardBtn2IconI.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Image value;
        [HideInInspector]
        public UnityEngine.UI.Image rewardBtn2IconI;
        /// <summary>
        /// playerIconI, playerIconI1 and playerIconI2 resolve the same path, so they are one Image.
        /// If enter/players has several children named player, Find returns only the first, and the
        /// other player icons are not reached through these fields.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Image playerIconI;
        [HideInInspector]
        public UnityEngine.UI.Image RankRewardBtnIconI;
        [HideInInspector]
        public UnityEngine.UI.Image LevelRewardBtnIconI;
        [HideInInspector]
        public UnityEngine.UI.Image ContainerBgI;
        [HideInInspector]
        public UnityEngine.UI.Image iconbgIconI;
        [HideInInspector]
        public UnityEngine.UI.Image playerIconI1;
        [HideInInspector]
        public UnityEngine.UI.Image playerIconI2;
        [HideInInspector]
        public UnityEngine.UI.Text title;
        [HideInInspector]
        public UnityEngine.UI.Text totalScore;
        [HideInInspector]
        public UnityEngine.UI.Text titleTxt;
        /// <summary>
        /// txt is the RecordBtn label. The other buttons' labels use the fields ending in TxtT, and
        /// all of them live under a lowercase txt child.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Text txt;
        /// <summary>
        /// enterTime sits in the enter block beside EnterBtn, not in the iconbg card where the time
        /// field lives.
        /// </summary>
        [HideInInspector]
        public UnityEngine.UI.Text enterTime;
        [HideInInspector]
        public UnityEngine.UI.Text score;
        [HideInInspector]
        public UnityEngine.UI.Text time;
        [HideInInspector]
        public UnityEngine.UI.Text name;
        [HideInInspector]
        public UnityEngine.UI.Text LevelRewardBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text EnterBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text RankRewardBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text rewardBtn2TxtT;
        [HideInInspector]
        public UnityEngine.UI.Text rewardBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text ShopBtnTxtT;
        [HideInInspector]
        public UnityEngine.UI.Text RankBtnTxtT;
        /// <summary>
        /// players, enter, container and content are GameObject handles, so a whole branch can be
        /// switched on or off at once. Components inside these branches are fetched separately by
        /// their own paths.
        /// </summary>
        [HideInInspector]
        public UnityEngine.GameObject players;
        [HideInInspector]
        public UnityEngine.GameObject enter;
        [HideInInspector]
        public UnityEngine.GameObject stars;
        [HideInInspector]
        public UnityEngine.GameObject protectScore;
        [HideInInspector]
        public UnityEngine.GameObject container;
        [HideInInspector]
        public UnityEngine.GameObject content;
        [HideInInspector]
        public UnityEngine.GameObject victorys;


        /// <summary>
        /// The base constructor runs first with the same transform, so mTransform is ready here.
        /// Each path is relative to mTransform and goes through Transform.Find, which also finds
        /// inactive children. A missing node makes Find return null and the chained call throws, so
        /// a rename in any single spot stops the whole panel from constructing. Buttons are
        /// resolved first, then images, then texts, then GameObjects.
        /// </summary>
        public HighArenaEntranceComponent(Transform transform): base(transform)
        {
            // EnterBtn lies two levels deep under Container/enter, unlike the other buttons, which
            // hang directly off Container.
            enterBtn = mTransform.Find("Container/enter/EnterBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            levelRewardBtn = mTransform.Find("Container/LevelRewardBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            quitBtn = mTransform.Find("Container/QuitBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            helpBtn = mTransform.Find("Container/HelpBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            recordBtn = mTransform.Find("Container/RecordBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            rankRewardBtn = mTransform.Find("Container/RankRewardBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            rankBtn = mTransform.Find("Container/RankBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            shopBtn = mTransform.Find("Container/ShopBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            rewardBtn2 = mTransform.Find("Container/rewardBtn2").GetComponent<HotUpdate.UIExtern.S3Button>();
            rewardBtn = mTransform.Find("Container/rewardBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            bg = mTransform.Find("bg").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("Container/LevelRewardBtn/HD").GetComponent<UnityEngine.UI.Image>();
            levelbg = mTransform.Find("Container/content/iconbg/levelbg").GetComponent<UnityEngine.UI.Image>();
            level = mTransform.Find("Container/content/iconbg/levelbg/level").GetComponent<UnityEngine.UI.Image>();
            iconbg = mTransform.Find("Container/content/iconbg").GetComponent<UnityEngine.UI.Image>();
            // progress and value are a parent/child pair under iconbg/protectScore, and each is
            // looked up by its full path. Moving protectScore therefore requires changing both
            // strings, as well as score and protectScore itself.
            progress = mTransform.Find("Container/content/iconbg/protectScore/progress").GetComponent<UnityEngine.UI.Image>();
            line = mTransform.Find("Container/Line").GetComponent<UnityEngine.UI.Image>();
            icon = mTransform.Find("Container/rewardBtn/icon").GetComponent<UnityEngine.UI.Image>();
            value = mTransform.Find("Container/content/iconbg/protectScore/progress/value").GetComponent<UnityEngine.UI.Image>();
            rewardBtn2IconI = mTransform.Find("Container/rewardBtn2/icon").GetComponent<UnityEngine.UI.Image>();
            playerIconI = mTransform.Find("Container/enter/players/player/icon").GetComponent<UnityEngine.UI.Image>();
            RankRewardBtnIconI = mTransform.Find("Container/RankRewardBtn/icon").GetComponent<UnityEngine.UI.Image>();
            LevelRewardBtnIconI = mTransform.Find("Container/LevelRewardBtn/icon").GetComponent<UnityEngine.UI.Image>();
            ContainerBgI = mTransform.Find("Container/bg").GetComponent<UnityEngine.UI.Image>();
            iconbgIconI = mTransform.Find("Container/content/iconbg/icon").GetComponent<UnityEngine.UI.Image>();
            playerIconI1 = mTransform.Find("Container/enter/players/player/icon").GetComponent<UnityEngine.UI.Image>();
            playerIconI2 = mTransform.Find("Container/enter/players/player/icon").GetComponent<UnityEngine.UI.Image>();
            // title, totalScore, score, time and name all sit inside iconbg, so moving that card
            // changes every one of these paths.
            title = mTransform.Find("Container/content/iconbg/title").GetComponent<UnityEngine.UI.Text>();
            totalScore = mTransform.Find("Container/content/iconbg/totalScore").GetComponent<UnityEngine.UI.Text>();
            titleTxt = mTransform.Find("Container/TitleTxt").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("Container/RecordBtn/txt").GetComponent<UnityEngine.UI.Text>();
            enterTime = mTransform.Find("Container/enter/EnterTime").GetComponent<UnityEngine.UI.Text>();
            score = mTransform.Find("Container/content/iconbg/protectScore/Score").GetComponent<UnityEngine.UI.Text>();
            time = mTransform.Find("Container/content/iconbg/time").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Container/content/iconbg/name").GetComponent<UnityEngine.UI.Text>();
            LevelRewardBtnTxtT = mTransform.Find("Container/LevelRewardBtn/txt").GetComponent<UnityEngine.UI.Text>();
            EnterBtnTxtT = mTransform.Find("Container/enter/EnterBtn/txt").GetComponent<UnityEngine.UI.Text>();
            RankRewardBtnTxtT = mTransform.Find("Container/RankRewardBtn/txt").GetComponent<UnityEngine.UI.Text>();
            rewardBtn2TxtT = mTransform.Find("Container/rewardBtn2/txt").GetComponent<UnityEngine.UI.Text>();
            rewardBtnTxtT = mTransform.Find("Container/rewardBtn/txt").GetComponent<UnityEngine.UI.Text>();
            ShopBtnTxtT = mTransform.Find("Container/ShopBtn/txt").GetComponent<UnityEngine.UI.Text>();
            RankBtnTxtT = mTransform.Find("Container/RankBtn/txt").GetComponent<UnityEngine.UI.Text>();
            players = mTransform.Find("Container/enter/players").gameObject;
            enter = mTransform.Find("Container/enter").gameObject;
            stars = mTransform.Find("Container/content/iconbg/stars").gameObject;
            protectScore = mTransform.Find("Container/content/iconbg/protectScore").gameObject;
            // container is the parent of almost every other field, but each child path above still
            // starts from the root rather than from this object.
            container = mTransform.Find("Container").gameObject;
            content = mTransform.Find("Container/content").gameObject;
            victorys = mTransform.Find("Container/content/iconbg/victorys").gameObject;

        }

    }
}
