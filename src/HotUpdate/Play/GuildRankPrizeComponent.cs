/*
 * Binds the guild rank reward panel. It has a Timer area laid out with the same paths as the one
 * in GuildRankComponent, a BotIma image, and a scrolling GuildRankPrizeGroup whose Content node is
 * exposed as content.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildRankPrizeComponent : ComponentBase 
    {
        [HideInInspector] public Image timeIma;
        [HideInInspector] public Image line;
        [HideInInspector] public Image botIma;
        [HideInInspector] public Text tipsTxt;
        [HideInInspector] public Text timeTxt;
        [HideInInspector] public GameObject timer;
        [HideInInspector] public GameObject guildRankPrizeGroup;
        [HideInInspector] public GameObject viewport;
        [HideInInspector] public GameObject content;

        /// <summary>
        /// Fields are resolved top to bottom from mTransform. A missing node throws at the chained
        /// call and stops the constructor, leaving every later field null.
        /// </summary>
        public GuildRankPrizeComponent(Transform transform)  : base(transform)
        {
            timeIma = mTransform.Find("Timer/TimeIma").GetComponent<Image>();
            line = mTransform.Find("Timer/Line").GetComponent<Image>();
            botIma = mTransform.Find("BotIma").GetComponent<Image>();
            tipsTxt = mTransform.Find("Timer/TimeIma/TipsTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("Timer/TimeIma/TimeTxt").GetComponent<Text>();
            timer = mTransform.Find("Timer").gameObject;
            guildRankPrizeGroup = mTransform.Find("GuildRankPrizeGroup").gameObject;
            viewport = mTransform.Find("GuildRankPrizeGroup/Viewport").gameObject;
            content = mTransform.Find("GuildRankPrizeGroup/Viewport/Content").gameObject;
        }

    }
}
