/*
 * Binds one row of the guild ranking list. The constructor hands the row's root Transform to
 * ComponentBase and resolves each field from a path relative to that root.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildRankItemComponent : ComponentBase 
    {
        [HideInInspector] public Image colorBg;
        [HideInInspector] public Image di;
        [HideInInspector] public Image diwen;
        [HideInInspector] public Image rank;
        [HideInInspector] public Image totem;
        [HideInInspector] public Image logo;
        [HideInInspector] public Image currency;
        [HideInInspector] public Image currencyIcon;
        [HideInInspector] public Text rankTxt;
        [HideInInspector] public Text name;
        [HideInInspector] public Text level;
        [HideInInspector] public Text levelTxt;
        [HideInInspector] public Text currencyTxt;

        /// <summary>
        /// The paths reuse the child names found under SelfGuildInfo in GuildRankComponent, but
        /// here Di and Diwen are direct children too, so the Transform passed in must be the row's
        /// own root. A missing path makes Find return null, and the chained GetComponent then
        /// throws.
        /// </summary>
        public GuildRankItemComponent(Transform transform)  : base(transform)
        {
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            rank = mTransform.Find("Rank").GetComponent<Image>();
            totem = mTransform.Find("Totem").GetComponent<Image>();
            logo = mTransform.Find("Totem/Logo").GetComponent<Image>();
            currency = mTransform.Find("Currency").GetComponent<Image>();
            currencyIcon = mTransform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            rankTxt = mTransform.Find("Rank/RankTxt").GetComponent<Text>();
            name = mTransform.Find("Name").GetComponent<Text>();
            level = mTransform.Find("Level").GetComponent<Text>();
            levelTxt = mTransform.Find("Level/LevelTxt").GetComponent<Text>();
            currencyTxt = mTransform.Find("Currency/CurrencyTxt").GetComponent<Text>();
        }

    }
}
