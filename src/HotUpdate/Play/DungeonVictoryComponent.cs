/*
 * Looks up a fixed set of nodes under the transform passed to the constructor and stores each
 * node's S3Button, Image or Text component, or its GameObject, in a public field. Each path is
 * slash-separated and relative to the inherited mTransform. Every lookup runs once, in the
 * constructor, so the fields point at the nodes that existed then; nodes renamed, moved or added
 * later are not picked up. Most paths run through Container/dungeon_group into one of its
 * sub-panels: DungeonInfo, BossInfo, ClimbGroup, GodsFight, awaken_group, ArenaInfo,
 * GuildPracticeGroup, Conquer and WuxingGroup. A few paths end in nodes directly under Container
 * or the root. The class has no members besides these fields and the constructor.
 */
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Derives from ComponentBase and passes the root transform to its constructor; every lookup
    /// below reads the inherited mTransform after base(transform) has run.
    /// </summary>
    public class DungeonVictoryComponent:ComponentBase
    {
        /// <summary>
        /// Every field is public and marked HideInInspector, so Unity's Inspector does not draw it,
        /// and each is assigned exactly once, in the constructor. mark is the only node found
        /// directly under the root; every other path starts at Container.
        /// </summary>
        [UnityEngine.HideInInspector]
        public S3Button mark;
        /// <summary>
        /// againBtn and nextBtn sit side by side under DungeonInfo/BotGtoup/Buttons, whose
        /// GameObject is held in the buttons field further down, so deactivating that object hides
        /// both buttons in the hierarchy.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button againBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button autoSelectBtn;
        /// <summary>
        /// A separate retry button in the BossInfo panel; its cost image and labels are the
        /// BossAgainBtnAgainCostI, AgainCostAgainCostIconI, AgainCostAgainCostNumT and
        /// BossAgainBtnAgainBtnTxtT fields, not againCost, againCostIcon, againCostNum or
        /// againBtnTxt, which belong to againBtn.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button bossAgainBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button nextBtn;
        /// <summary>
        /// climbNextBtn lives in ClimbGroup and godsFightClose in GodsFight, so each is tied to its
        /// own sub-panel rather than to the shared DungeonInfo button row.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button climbNextBtn;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button godsFightClose;
        /// <summary>
        /// stage_icon_img, stage_bg_img and stage_name_bg_img all come from awaken_group, together
        /// with the stage_name_txt and name_txt labels.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image stage_icon_img;
        /// <summary>
        /// titleIcon, kuang and headIcon are children of ArenaInfo/PlayerInfo/HeadBg. Conquer has
        /// its own HeadBg with nodes of the same names, which are stored in HeadBgTitleIconI and
        /// HeadPhotoKuangI instead.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image titleIcon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image kuang;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image headIcon;
        /// <summary>
        /// nextCost is a child node of NextBtn, and nextCostIcon is a child of nextCost. Each is
        /// reached by its own longer path rather than taken from the button's component.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image nextCost;
        /// <summary>
        /// autoSelectImg and bg are both children of AutoSelectBtn. The generic node name bg is
        /// resolved only through that full path, so another node named bg elsewhere does not
        /// interfere.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image autoSelectImg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image scoreIcon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image stage_bg_img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image prizeInfo;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image nextCostIcon;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image stage_name_bg_img;
        /// <summary>
        /// This is the new_record_img node in GuildPracticeGroup; WuxingGroup has a node with the
        /// same name, stored in WuxingGroupNew_record_imgI.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image new_record_img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image againCostIcon;
        /// <summary>
        /// Container/Light sits outside dungeon_group, so deactivating the dungeon_group object
        /// leaves it active.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image light;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image againCost;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image headPhoto;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image free;
        /// <summary>
        /// Container/PrizeItem is a single node outside dungeon_group; quaTxt is read from its
        /// child QuaTxt.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image prizeItem;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image BossAgainBtnAgainCostI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image HeadPhotoKuangI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image HeadBgTitleIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image AgainCostAgainCostIconI;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image WuxingGroupNew_record_imgI;
        /// <summary>
        /// The wuxing_ labels all come from WuxingGroup. They parallel the state_txt,
        /// state_level_txt and hurt labels that GuildPracticeGroup provides further down.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text wuxing_state_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text climbName;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text wuxing_current_hurt_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text climbNextBtnTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text wuxing_state_level_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text title;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text state_txt;
        /// <summary>
        /// The node is named Tip_txt in the path; only the path string decides which node is found,
        /// so the case of the field name has no effect on the lookup.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text tip_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text state_level_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text guild_cumulative_hurt_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text personal_cumulative_hurt_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text personal_current_hurt_txt;
        /// <summary>
        /// person_current_hurt_txt and personal_current_hurt_txt are different nodes in the same
        /// personal_current_hurt_group. The first is nested one level deeper, under
        /// current_hurt_bg_img.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text person_current_hurt_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text personal_reward_txt;
        /// <summary>
        /// name_Txt, name_txt and name differ only in case or suffix, but each is a different node:
        /// Conquer/state_group/Name_Txt, awaken_group/title_img/name_txt and
        /// DungeonInfo/titleImg/name respectively.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text name_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text new_record_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text stage_name_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text name_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text playerName;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text againBtnTxt;
        /// <summary>
        /// flag_txt is found under Container/Image, outside dungeon_group.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text flag_txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text quitTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text quaTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text name;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text freeTxt;
        /// <summary>
        /// challengeCount is a child of the ChallengeTxt node, which is stored in challengeTxt.
        /// Both are Text components, one nested inside the other.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text challengeCount;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text againCostNum;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text nextBtnTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text nextCostNum;
        /// <summary>
        /// autoTips is the Text on the AutoTips node, which is also the parent of AutoSelectBtn, so
        /// that node carries a label and contains a button.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text autoTips;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text bossTitle;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text godTips;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text bossLvTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text challengeTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text bossLvValue;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text scoreTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text maxLvTxt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text bossPrizeTxt;
        /// <summary>
        /// title_Txt is the Title_Txt node under ArenaInfo; the identically named node under
        /// Conquer is stored in TitleIconTitle_TxtT.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text title_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text new_record_imgNew_record_txtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text wuxing_current_hurt_groupPersonal_current_hurt_txtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text titleImgNameT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text AgainCostAgainCostNumT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text BossAgainBtnAgainBtnTxtT;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text TitleIconTitle_TxtT;
        /// <summary>
        /// These fields hold GameObjects rather than components, so the nodes need no particular
        /// component. They expose activation and children of whole sub-trees.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject prizeGroup;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject dungeon_group;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject buttons;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject bossPrizeGroup;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject conquer;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject climbPrizeGroup;
        /// <summary>
        /// Container/Effect lies outside dungeon_group, like Light and PrizeItem.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject person_current_reward_group;
        /// <summary>
        /// godscontent, viewport and content form a parent, child and grandchild chain under
        /// GodsFight. Each is looked up by its own full path, not through the others.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject godscontent;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;
        /// <summary>
        /// botGtoup is the parent of Buttons, AutoTips and Free, so its GameObject covers the
        /// againBtn/nextBtn row, the auto-select toggle and the free label at once.
        /// </summary>
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject botGtoup;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject arenaPrizeGroup;
        /// <summary>
        /// Each assignment calls Transform.Find with a path relative to mTransform, then
        /// GetComponent or .gameObject. If a path does not exist, Find returns null and the next
        /// access throws NullReferenceException, which aborts construction, so no partly bound
        /// instance is returned. If the node exists but lacks the requested component, GetComponent
        /// yields null and only that field is null.
        /// </summary>
        public DungeonVictoryComponent(UnityEngine.Transform transform):base(transform)
        {
            // Mark is searched directly under the root, unlike every other path.
            this.mark = this.mTransform.Find("Mark").GetComponent<HotUpdate.UIExtern.S3Button>();
            // The assignments do not depend on one another; their order only decides which missing
            // node causes the exception first.
            this.againBtn = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/AgainBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.autoSelectBtn = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/AutoTips/AutoSelectBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.bossAgainBtn = this.mTransform.Find("Container/dungeon_group/BossInfo/BossAgainBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.nextBtn = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/NextBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.climbNextBtn = this.mTransform.Find("Container/dungeon_group/ClimbGroup/ClimbNextBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.godsFightClose = this.mTransform.Find("Container/dungeon_group/GodsFight/GodsFightClose").GetComponent<HotUpdate.UIExtern.S3Button>();
            this.stage_icon_img = this.mTransform.Find("Container/dungeon_group/awaken_group/stage_icon_img").GetComponent<UnityEngine.UI.Image>();
            this.titleIcon = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
            this.kuang = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/HeadBg/Kuang").GetComponent<UnityEngine.UI.Image>();
            this.headIcon = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/HeadBg/HeadIcon").GetComponent<UnityEngine.UI.Image>();
            // The path passes through NextBtn, so moving the NextCost node out from under that
            // button breaks this lookup and the one for nextCostIcon.
            this.nextCost = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/NextBtn/NextCost").GetComponent<UnityEngine.UI.Image>();
            this.autoSelectImg = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/AutoTips/AutoSelectBtn/AutoSelectImg").GetComponent<UnityEngine.UI.Image>();
            this.bg = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/AutoTips/AutoSelectBtn/bg").GetComponent<UnityEngine.UI.Image>();
            this.scoreIcon = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/ScoreIcon").GetComponent<UnityEngine.UI.Image>();
            this.stage_bg_img = this.mTransform.Find("Container/dungeon_group/awaken_group/stage_bg_img").GetComponent<UnityEngine.UI.Image>();
            this.prizeInfo = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PrizeInfo").GetComponent<UnityEngine.UI.Image>();
            this.nextCostIcon = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/NextBtn/NextCost/NextCostIcon").GetComponent<UnityEngine.UI.Image>();
            this.stage_name_bg_img = this.mTransform.Find("Container/dungeon_group/awaken_group/stage_name_bg_img").GetComponent<UnityEngine.UI.Image>();
            this.new_record_img = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/new_record_img").GetComponent<UnityEngine.UI.Image>();
            this.againCostIcon = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/AgainBtn/AgainCost/AgainCostIcon").GetComponent<UnityEngine.UI.Image>();
            // Found at Container/Light, directly under Container rather than in a sub-panel.
            this.light = this.mTransform.Find("Container/Light").GetComponent<UnityEngine.UI.Image>();
            this.againCost = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/AgainBtn/AgainCost").GetComponent<UnityEngine.UI.Image>();
            this.headPhoto = this.mTransform.Find("Container/dungeon_group/Conquer/state_group/HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
            this.free = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Free").GetComponent<UnityEngine.UI.Image>();
            this.prizeItem = this.mTransform.Find("Container/PrizeItem").GetComponent<UnityEngine.UI.Image>();
            // The BossInfo copy of AgainCost, reached through BossAgainBtn rather than through
            // DungeonInfo/BotGtoup/Buttons/AgainBtn.
            this.BossAgainBtnAgainCostI = this.mTransform.Find("Container/dungeon_group/BossInfo/BossAgainBtn/AgainCost").GetComponent<UnityEngine.UI.Image>();
            this.HeadPhotoKuangI = this.mTransform.Find("Container/dungeon_group/Conquer/state_group/HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
            this.HeadBgTitleIconI = this.mTransform.Find("Container/dungeon_group/Conquer/state_group/HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
            this.AgainCostAgainCostIconI = this.mTransform.Find("Container/dungeon_group/BossInfo/BossAgainBtn/AgainCost/AgainCostIcon").GetComponent<UnityEngine.UI.Image>();
            this.WuxingGroupNew_record_imgI = this.mTransform.Find("Container/dungeon_group/WuxingGroup/new_record_img").GetComponent<UnityEngine.UI.Image>();
            this.wuxing_state_txt = this.mTransform.Find("Container/dungeon_group/WuxingGroup/state_group/wuxing_state_txt").GetComponent<UnityEngine.UI.Text>();
            this.climbName = this.mTransform.Find("Container/dungeon_group/ClimbGroup/titleImg/ClimbName").GetComponent<UnityEngine.UI.Text>();
            this.wuxing_current_hurt_txt = this.mTransform.Find("Container/dungeon_group/WuxingGroup/wuxing_current_hurt_group/current_hurt_bg_img/wuxing_current_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            this.climbNextBtnTxt = this.mTransform.Find("Container/dungeon_group/ClimbGroup/ClimbNextBtn/ClimbNextBtnTxt").GetComponent<UnityEngine.UI.Text>();
            this.wuxing_state_level_txt = this.mTransform.Find("Container/dungeon_group/WuxingGroup/state_group/wuxing_state_level_txt").GetComponent<UnityEngine.UI.Text>();
            this.title = this.mTransform.Find("Container/dungeon_group/Conquer/title").GetComponent<UnityEngine.UI.Text>();
            this.state_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/state_group/state_txt").GetComponent<UnityEngine.UI.Text>();
            this.tip_txt = this.mTransform.Find("Container/dungeon_group/Conquer/tip/Tip_txt").GetComponent<UnityEngine.UI.Text>();
            this.state_level_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/state_group/state_level_txt").GetComponent<UnityEngine.UI.Text>();
            this.guild_cumulative_hurt_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/guild_cumulative_hurt_group/guild_cumulative_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            this.personal_cumulative_hurt_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/personal_cumulative_hurt_group/personal_cumulative_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            this.personal_current_hurt_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/personal_current_hurt_group/personal_current_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            // The extra current_hurt_bg_img segment is what separates this node from
            // personal_current_hurt_txt on the line above.
            this.person_current_hurt_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/personal_current_hurt_group/current_hurt_bg_img/person_current_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            this.personal_reward_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/personal_current_hurt_group/personal_reward_txt").GetComponent<UnityEngine.UI.Text>();
            this.name_Txt = this.mTransform.Find("Container/dungeon_group/Conquer/state_group/Name_Txt").GetComponent<UnityEngine.UI.Text>();
            this.new_record_txt = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/new_record_img/new_record_txt").GetComponent<UnityEngine.UI.Text>();
            this.stage_name_txt = this.mTransform.Find("Container/dungeon_group/awaken_group/stage_name_bg_img/stage_name_txt").GetComponent<UnityEngine.UI.Text>();
            this.name_txt = this.mTransform.Find("Container/dungeon_group/awaken_group/title_img/name_txt").GetComponent<UnityEngine.UI.Text>();
            this.playerName = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/PlayerName").GetComponent<UnityEngine.UI.Text>();
            this.againBtnTxt = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/AgainBtn/AgainBtnTxt").GetComponent<UnityEngine.UI.Text>();
            this.flag_txt = this.mTransform.Find("Container/Image/flag_txt").GetComponent<UnityEngine.UI.Text>();
            this.quitTxt = this.mTransform.Find("Container/QuitTxt").GetComponent<UnityEngine.UI.Text>();
            this.quaTxt = this.mTransform.Find("Container/PrizeItem/QuaTxt").GetComponent<UnityEngine.UI.Text>();
            this.name = this.mTransform.Find("Container/dungeon_group/DungeonInfo/titleImg/name").GetComponent<UnityEngine.UI.Text>();
            this.freeTxt = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Free/FreeTxt").GetComponent<UnityEngine.UI.Text>();
            this.challengeCount = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PrizeInfo/ChallengeTxt/ChallengeCount").GetComponent<UnityEngine.UI.Text>();
            this.againCostNum = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/AgainBtn/AgainCost/AgainCostNum").GetComponent<UnityEngine.UI.Text>();
            this.nextBtnTxt = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/NextBtn/NextBtnTxt").GetComponent<UnityEngine.UI.Text>();
            this.nextCostNum = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons/NextBtn/NextCost/NextCostNum").GetComponent<UnityEngine.UI.Text>();
            // GetComponent here asks the AutoTips node itself for a Text, even though
            // AutoSelectBtn is nested inside it.
            this.autoTips = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/AutoTips").GetComponent<UnityEngine.UI.Text>();
            this.bossTitle = this.mTransform.Find("Container/dungeon_group/BossInfo/BossTitle").GetComponent<UnityEngine.UI.Text>();
            this.godTips = this.mTransform.Find("Container/dungeon_group/GodsFight/GodTips").GetComponent<UnityEngine.UI.Text>();
            this.bossLvTxt = this.mTransform.Find("Container/dungeon_group/BossInfo/BossLv/BossLvTxt").GetComponent<UnityEngine.UI.Text>();
            this.challengeTxt = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PrizeInfo/ChallengeTxt").GetComponent<UnityEngine.UI.Text>();
            this.bossLvValue = this.mTransform.Find("Container/dungeon_group/BossInfo/BossLv/BossLvValue").GetComponent<UnityEngine.UI.Text>();
            this.scoreTxt = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/ScoreTxt").GetComponent<UnityEngine.UI.Text>();
            this.maxLvTxt = this.mTransform.Find("Container/dungeon_group/BossInfo/MaxLv/MaxLvTxt").GetComponent<UnityEngine.UI.Text>();
            this.bossPrizeTxt = this.mTransform.Find("Container/dungeon_group/BossInfo/BossPrize/BossPrizeTxt").GetComponent<UnityEngine.UI.Text>();
            this.title_Txt = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PlayerInfo/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            // WuxingGroup's copies of new_record_txt and personal_current_hurt_txt; the
            // GuildPracticeGroup copies were bound earlier under the plain names.
            this.new_record_imgNew_record_txtT = this.mTransform.Find("Container/dungeon_group/WuxingGroup/new_record_img/new_record_txt").GetComponent<UnityEngine.UI.Text>();
            this.wuxing_current_hurt_groupPersonal_current_hurt_txtT = this.mTransform.Find("Container/dungeon_group/WuxingGroup/wuxing_current_hurt_group/personal_current_hurt_txt").GetComponent<UnityEngine.UI.Text>();
            this.titleImgNameT = this.mTransform.Find("Container/dungeon_group/BossInfo/titleImg/name").GetComponent<UnityEngine.UI.Text>();
            this.AgainCostAgainCostNumT = this.mTransform.Find("Container/dungeon_group/BossInfo/BossAgainBtn/AgainCost/AgainCostNum").GetComponent<UnityEngine.UI.Text>();
            this.BossAgainBtnAgainBtnTxtT = this.mTransform.Find("Container/dungeon_group/BossInfo/BossAgainBtn/AgainBtnTxt").GetComponent<UnityEngine.UI.Text>();
            this.TitleIconTitle_TxtT = this.mTransform.Find("Container/dungeon_group/Conquer/state_group/HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            // From here on, .gameObject is read straight from the Transform that Find returns, so
            // only the node's existence is required.
            this.prizeGroup = this.mTransform.Find("Container/dungeon_group/DungeonInfo/PrizeGroup").gameObject;
            this.dungeon_group = this.mTransform.Find("Container/dungeon_group").gameObject;
            this.buttons = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup/Buttons").gameObject;
            this.bossPrizeGroup = this.mTransform.Find("Container/dungeon_group/BossInfo/BossPrize/BossPrizeGroup").gameObject;
            this.conquer = this.mTransform.Find("Container/dungeon_group/Conquer").gameObject;
            this.climbPrizeGroup = this.mTransform.Find("Container/dungeon_group/ClimbGroup/ClimbPrizeGroup").gameObject;
            this.effect = this.mTransform.Find("Container/Effect").gameObject;
            this.person_current_reward_group = this.mTransform.Find("Container/dungeon_group/GuildPracticeGroup/personal_current_hurt_group/person_current_reward_group").gameObject;
            this.godscontent = this.mTransform.Find("Container/dungeon_group/GodsFight/godscontent").gameObject;
            // viewport and content are looked up through godscontent's path, so renaming
            // godscontent breaks all three lookups.
            this.viewport = this.mTransform.Find("Container/dungeon_group/GodsFight/godscontent/Viewport").gameObject;
            this.content = this.mTransform.Find("Container/dungeon_group/GodsFight/godscontent/Viewport/Content").gameObject;
            this.botGtoup = this.mTransform.Find("Container/dungeon_group/DungeonInfo/BotGtoup").gameObject;
            this.arenaPrizeGroup = this.mTransform.Find("Container/dungeon_group/ArenaInfo/PrizeInfo/ArenaPrizeGroup").gameObject;
        }
    }
}
