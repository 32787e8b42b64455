/*
 * Caches the image and text references of one row. These are the background layers Di, Diwen and
 * ColorBg, a rank image with its number text, a Totem image with a nested logo, and three
 * label-and-value text pairs. Each value text is a child of its label (LevelTxt under Level,
 * OccupyCount under OccupyTxt, ScoreCount under ScoreTxt), so each pair moves and hides together
 * in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdGuildRankItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image di;
        [HideInInspector]
        public Image diwen;
        [HideInInspector]
        public Image colorBg;
        [HideInInspector]
        public Image rank;
        [HideInInspector]
        public Image totem;
        [HideInInspector]
        public Image logo;
        [HideInInspector]
        public Text rankTxt;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text level;
        [HideInInspector]
        public Text levelTxt;
        [HideInInspector]
        public Text occupyTxt;
        [HideInInspector]
        public Text occupyCount;
        [HideInInspector]
        public Text scoreTxt;
        [HideInInspector]
        public Text scoreCount;
        /// <summary>
        /// Lookups run once and independently of each other. A missing path throws
        /// NullReferenceException at the chained GetComponent and aborts construction.
        /// </summary>
        public StrongholdGuildRankItemComponent(Transform transform) : base(transform)
        {
            di = mTransform.Find("Di").GetComponent<Image>();
            diwen = mTransform.Find("Diwen").GetComponent<Image>();
            colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
            rank = mTransform.Find("Rank").GetComponent<Image>();
            totem = mTransform.Find("Totem").GetComponent<Image>();
            // logo is nested under Totem, so its position and active state follow the totem node.
            logo = mTransform.Find("Totem/Logo").GetComponent<Image>();
            rankTxt = mTransform.Find("Rank/RankTxt").GetComponent<Text>();
            name = mTransform.Find("Name").GetComponent<Text>();
            level = mTransform.Find("Level").GetComponent<Text>();
            levelTxt = mTransform.Find("Level/LevelTxt").GetComponent<Text>();
            occupyTxt = mTransform.Find("OccupyTxt").GetComponent<Text>();
            occupyCount = mTransform.Find("OccupyTxt/OccupyCount").GetComponent<Text>();
            scoreTxt = mTransform.Find("ScoreTxt").GetComponent<Text>();
            scoreCount = mTransform.Find("ScoreTxt/ScoreCount").GetComponent<Text>();
        }
    }
}
