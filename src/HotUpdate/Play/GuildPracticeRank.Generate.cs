/*
 * Binds the guild rank screen's twenty-six widgets from its root Transform in one constructor
 * pass. The lookups fall into a few subtrees. TopContainer and BotContainer hold the help and
 * go-back buttons and the tab labels. title_group and time_group hold header and timing texts.
 * SelfRank holds the player's own guild entry, and GuildRankGroup holds the list area. Several
 * fields have similar names but point at different nodes, so the path, not the field name, tells
 * which label a field drives. A missing node stops the constructor at that lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildPracticeRankComponent : ComponentBase
    {
        [HideInInspector]
        public S3Button help_Btn;
        [HideInInspector]
        public S3Button goBack_Btn;
        [HideInInspector]
        public S3Button reward_btn;
        [HideInInspector]
        public Image bigBg;
        [HideInInspector]
        public Image totem;
        [HideInInspector]
        public Image rank;
        [HideInInspector]
        public Image logo;
        [HideInInspector]
        public Text levelTxt;
        [HideInInspector]
        public Text rank_txt;
        [HideInInspector]
        public Text title_Txt;
        [HideInInspector]
        public Text txt;
        [HideInInspector]
        public Text selfEmptyTxt;
        [HideInInspector]
        public Text rankTxt;
        [HideInInspector]
        public Text reward_txt;
        [HideInInspector]
        public Text level;
        [HideInInspector]
        public Text cumulative_hurt_txt;
        [HideInInspector]
        public Text hurt_txt;
        [HideInInspector]
        public Text guild_info_txt;
        [HideInInspector]
        public Text rank_settlement_txt;
        [HideInInspector]
        public Text time_txt;
        [HideInInspector]
        public Text emptyTxt;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text Toggle2TxtT;
        [HideInInspector]
        public GameObject selfGuildInfo;
        [HideInInspector]
        public GameObject guildRankGroup;
        [HideInInspector]
        public ToggleGroupEX toggleGroup;

        public GuildPracticeRankComponent(Transform transform) : base(transform)
        {
            this.help_Btn = this.mTransform.Find("TopContainer/Help_Btn").GetComponent<S3Button>();
            this.goBack_Btn = this.mTransform.Find("BotContainer/Bot_Bg/GoBack_Btn").GetComponent<S3Button>();
            // reward_btn and the texts reward_txt, rank_settlement_txt and time_txt all sit under
            // time_group, not under TopContainer.
            this.reward_btn = this.mTransform.Find("time_group/reward_btn").GetComponent<S3Button>();
            this.bigBg = this.mTransform.Find("BigBg").GetComponent<Image>();
            // totem, rank and logo are Images inside SelfGuildInfo. Here rank is an Image,
            // separate from the rankTxt and rank_txt labels bound further down.
            this.totem = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Totem").GetComponent<Image>();
            this.rank = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Rank").GetComponent<Image>();
            this.logo = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Logo").GetComponent<Image>();
            this.levelTxt = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/LevelTxt").GetComponent<Text>();
            // rank_txt comes from title_group, whereas rankTxt a few lines down comes from
            // SelfGuildInfo. Likewise, levelTxt and level are two distinct Text nodes inside
            // SelfGuildInfo.
            this.rank_txt = this.mTransform.Find("title_group/rank_txt").GetComponent<Text>();
            this.title_Txt = this.mTransform.Find("TopContainer/Title_Txt").GetComponent<Text>();
            // txt and Toggle2TxtT are the Txt labels of Toggle1 and Toggle2. Both leaves are named
            // Txt, so only the toggle segment of the path tells them apart.
            this.txt = this.mTransform.Find("BotContainer/Tab/ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            // SelfEmptyTxt is a sibling of SelfGuildInfo under SelfGuildRank, not one of its
            // children. emptyTxt further down belongs to GuildRankGroup instead.
            this.selfEmptyTxt = this.mTransform.Find("SelfRank/SelfGuildRank/SelfEmptyTxt").GetComponent<Text>();
            this.rankTxt = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/RankTxt").GetComponent<Text>();
            this.reward_txt = this.mTransform.Find("time_group/reward_txt").GetComponent<Text>();
            this.level = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Level").GetComponent<Text>();
            this.cumulative_hurt_txt = this.mTransform.Find("title_group/cumulative_hurt_txt").GetComponent<Text>();
            // hurt_txt is two levels inside SelfGuildInfo, under hurt_bg_img.
            this.hurt_txt = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/hurt_bg_img/hurt_txt").GetComponent<Text>();
            this.guild_info_txt = this.mTransform.Find("title_group/guild_info_txt").GetComponent<Text>();
            this.rank_settlement_txt = this.mTransform.Find("time_group/rank_settlement_txt").GetComponent<Text>();
            this.time_txt = this.mTransform.Find("time_group/time_txt").GetComponent<Text>();
            this.emptyTxt = this.mTransform.Find("GuildRankGroup/EmptyTxt").GetComponent<Text>();
            this.name = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Name").GetComponent<Text>();
            this.Toggle2TxtT = this.mTransform.Find("BotContainer/Tab/ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            this.selfGuildInfo = this.mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo").gameObject;
            this.guildRankGroup = this.mTransform.Find("GuildRankGroup").gameObject;
            // ToggleGroupEX is read from the ToggleGroup node that parents both toggle labels
            // bound above.
            this.toggleGroup = this.mTransform.Find("BotContainer/Tab/ToggleGroup").GetComponent<ToggleGroupEX>();

        }
    }
}
