/*
 * Binds one guild row of the stronghold settlement list to fields. The constructor finds each
 * child by path under mTransform from ComponentBase and stores its Image, Text or GameObject.
 * Paths are relative to the row root, so the row prefab must keep this hierarchy: a missing path
 * makes Transform.Find return null, and the chained call throws. SelectBg/SelectEff is bound
 * twice, as selectEff and SelectBgSelectEffI, so both fields hold the same Image.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSettleGuildItemComponent:ComponentBase
    {
        [HideInInspector]
        public UnityEngine.UI.Image totem = null;
        [HideInInspector]
        public UnityEngine.UI.Image logo = null;
        [HideInInspector]
        public UnityEngine.UI.Image rankIcon = null;
        [HideInInspector]
        public UnityEngine.UI.Image diwen = null;
        [HideInInspector]
        public UnityEngine.UI.Image di = null;
        [HideInInspector]
        public UnityEngine.UI.Image selectIma = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg = null;
        [HideInInspector]
        public UnityEngine.UI.Image selectEff = null;
        [HideInInspector]
        public UnityEngine.UI.Image colorBg = null;
        [HideInInspector]
        public UnityEngine.UI.Image SelectBgSelectEffI = null;
        [HideInInspector]
        public UnityEngine.UI.Text rankNum = null;
        [HideInInspector]
        public UnityEngine.UI.Text scoreCountTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text name = null;
        [HideInInspector]
        public UnityEngine.UI.Text level = null;
        [HideInInspector]
        public UnityEngine.UI.Text levelTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text occupyTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text occupyCountTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text scoreTxt = null;
        [HideInInspector]
        public GameObject selectBg = null;

        /// <summary>
        /// Each instance binds only the row under the given transform, so a list builds one of
        /// these per row.
        /// </summary>
        public StrongholdSettleGuildItemComponent(Transform transform)  : base(transform)
        {
            totem = mTransform.Find("Totem").GetComponent<UnityEngine.UI.Image>();
            // Logo is nested inside Totem, so moving or hiding the totem image carries the logo
            // with it.
            logo = mTransform.Find("Totem/Logo").GetComponent<UnityEngine.UI.Image>();
            rankIcon = mTransform.Find("RankIcon").GetComponent<UnityEngine.UI.Image>();
            diwen = mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
            selectIma = mTransform.Find("SelectIma").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            // Same path as SelectBgSelectEffI further down; both fields end up pointing at one
            // Image.
            selectEff = mTransform.Find("SelectBg/SelectEff").GetComponent<UnityEngine.UI.Image>();
            colorBg = mTransform.Find("ColorBg").GetComponent<UnityEngine.UI.Image>();
            SelectBgSelectEffI = mTransform.Find("SelectBg/SelectEff").GetComponent<UnityEngine.UI.Image>();
            // RankNum is a child of RankIcon, so the rank number is drawn inside the rank icon's
            // subtree.
            rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<UnityEngine.UI.Text>();
            scoreCountTxt = mTransform.Find("ScoreCountTxt").GetComponent<UnityEngine.UI.Text>();
            name = mTransform.Find("Name").GetComponent<UnityEngine.UI.Text>();
            level = mTransform.Find("Level").GetComponent<UnityEngine.UI.Text>();
            // LevelTxt is a Text nested under Level, which is itself a Text, so this row has two
            // separate text components for the level.
            levelTxt = mTransform.Find("Level/LevelTxt").GetComponent<UnityEngine.UI.Text>();
            occupyTxt = mTransform.Find("OccupyTxt").GetComponent<UnityEngine.UI.Text>();
            occupyCountTxt = mTransform.Find("OccupyCountTxt").GetComponent<UnityEngine.UI.Text>();
            scoreTxt = mTransform.Find("ScoreTxt").GetComponent<UnityEngine.UI.Text>();
            // SelectBg is kept as a GameObject. The selectEff image lies under it, so deactivating
            // it also hides that effect.
            selectBg = mTransform.Find("SelectBg").gameObject;
        }
    }
}
