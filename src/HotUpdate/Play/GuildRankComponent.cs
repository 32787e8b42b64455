/*
 * Binds the guild ranking panel's UI elements to public fields, so other code can set them without
 * searching the hierarchy itself. The constructor passes the root Transform to ComponentBase. It
 * then resolves every field from mTransform, using slash-separated paths relative to that root.
 * The paths show four areas: a Tab strip with a two-toggle ToggleGroupEX, a scrolling
 * GuildRankGroup list, a Timer line and a SelfRank block. Only these references are stored, and
 * they are read once, at construction, from whatever hierarchy exists under the Transform at that
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildRankComponent : ComponentBase 
    {
        [HideInInspector] public Image botIma;
        /// <summary>
        /// Root of the self-ranking block. Its SelfGuildRank child holds both SelfGuildInfo and
        /// SelfEmptyTxt, which are bound below.
        /// </summary>
        [HideInInspector] public Image selfRank;
        [HideInInspector] public Image diwen;
        [HideInInspector] public Image colorBg;
        [HideInInspector] public Image rank;
        [HideInInspector] public Image line;
        [HideInInspector] public Image totem;
        [HideInInspector] public Image logo;
        [HideInInspector] public Image selfGuildRank;
        [HideInInspector] public Image timeIma;
        [HideInInspector] public Image currency;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Image sliderIma;
        [HideInInspector] public Image bg_di_Ima;
        [HideInInspector] public Image bgIma;
        [HideInInspector] public Image di;
        /// <summary>
        /// level is the Text on the Level node, and levelTxt is the Text on its LevelTxt child.
        /// They are two separate labels, one nested inside the other.
        /// </summary>
        [HideInInspector] public Text level;
        [HideInInspector] public Text levelTxt;
        [HideInInspector] public Text rankTxt;
        [HideInInspector] public Text currencyTxt;
        [HideInInspector] public Text name;
        [HideInInspector] public Text emptyTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public Text tipsTxt;
        /// <summary>
        /// txt is the label of Toggle1 and Toggle2TxtT is the label of Toggle2. The field names
        /// differ in style, but the paths are parallel.
        /// </summary>
        [HideInInspector] public Text txt;
        [HideInInspector] public Text selfEmptyTxt;
        [HideInInspector] public Text Toggle2TxtT;
        [HideInInspector] public GameObject selfGuildInfo;
        /// <summary>
        /// content is the Content node inside GuildRankGroup/Viewport. emptyTxt is a sibling of
        /// Viewport under GuildRankGroup, not a child of it.
        /// </summary>
        [HideInInspector] public GameObject content;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject guildRankGroup;
        [HideInInspector] public GameObject timer;
        [HideInInspector] public GameObject toggle2;
        [HideInInspector] public GameObject toggle1;
        [HideInInspector] public GameObject tab;
        [HideInInspector] public ToggleGroupEX toggleGroup;

        /// <summary>
        /// Each lookup chains Find with GetComponent or gameObject. If a path is missing, Find
        /// returns null and the chained call throws NullReferenceException, so every later field
        /// stays unassigned. If the node exists but lacks the component, GetComponent returns null
        /// and only that field is null. Renaming or moving a child in the prefab means updating the
        /// matching path string here.
        /// </summary>
        public GuildRankComponent(Transform transform)  : base(transform)
        {
            botIma = mTransform.Find("BotIma").GetComponent<Image>();
            selfRank = mTransform.Find("SelfRank").GetComponent<Image>();
            // Diwen and Di hang directly off SelfGuildRank. ColorBg, Rank, Totem, Currency, Level
            // and Name sit one level deeper, under SelfGuildInfo.
            diwen = mTransform.Find("SelfRank/SelfGuildRank/Diwen").GetComponent<Image>();
            colorBg = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/ColorBg").GetComponent<Image>();
            rank = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Rank").GetComponent<Image>();
            line = mTransform.Find("Timer/Line").GetComponent<Image>();
            totem = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Totem").GetComponent<Image>();
            logo = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Totem/Logo").GetComponent<Image>();
            selfGuildRank = mTransform.Find("SelfRank/SelfGuildRank").GetComponent<Image>();
            timeIma = mTransform.Find("Timer/TimeIma").GetComponent<Image>();
            currency = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Currency").GetComponent<Image>();
            currencyIcon = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Currency/CurrencyIcon").GetComponent<Image>();
            sliderIma = mTransform.Find("Tab/SliderIma").GetComponent<Image>();
            bg_di_Ima = mTransform.Find("Tab/BgIma/Bg_di_Ima").GetComponent<Image>();
            bgIma = mTransform.Find("Tab/BgIma").GetComponent<Image>();
            di = mTransform.Find("SelfRank/SelfGuildRank/Di").GetComponent<Image>();
            level = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Level").GetComponent<Text>();
            levelTxt = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Level/LevelTxt").GetComponent<Text>();
            rankTxt = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Rank/RankTxt").GetComponent<Text>();
            currencyTxt = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Currency/CurrencyTxt").GetComponent<Text>();
            name = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo/Name").GetComponent<Text>();
            emptyTxt = mTransform.Find("GuildRankGroup/EmptyTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("Timer/TimeIma/TimeTxt").GetComponent<Text>();
            tipsTxt = mTransform.Find("Timer/TimeIma/TipsTxt").GetComponent<Text>();
            txt = mTransform.Find("Tab/ToggleGroup/Toggle1/Txt").GetComponent<Text>();
            selfEmptyTxt = mTransform.Find("SelfRank/SelfGuildRank/SelfEmptyTxt").GetComponent<Text>();
            Toggle2TxtT = mTransform.Find("Tab/ToggleGroup/Toggle2/Txt").GetComponent<Text>();
            selfGuildInfo = mTransform.Find("SelfRank/SelfGuildRank/SelfGuildInfo").gameObject;
            content = mTransform.Find("GuildRankGroup/Viewport/Content").gameObject;
            viewport = mTransform.Find("GuildRankGroup/Viewport").gameObject;
            guildRankGroup = mTransform.Find("GuildRankGroup").gameObject;
            timer = mTransform.Find("Timer").gameObject;
            toggle2 = mTransform.Find("Tab/ToggleGroup/Toggle2").gameObject;
            toggle1 = mTransform.Find("Tab/ToggleGroup/Toggle1").gameObject;
            tab = mTransform.Find("Tab").gameObject;
            // toggleGroup is read from the ToggleGroup node itself, the common parent of Toggle1
            // and Toggle2.
            toggleGroup = mTransform.Find("Tab/ToggleGroup").GetComponent<ToggleGroupEX>();
        }

    }
}
