/*
 * Binds one person row of the stronghold settlement list to fields by finding each child path
 * under mTransform from ComponentBase. The row has a head area (HeadBg holding HeadPhoto with its
 * Kuang frame, and TitleIcon with its Title_Txt), a rank icon with its number, name and guild
 * texts, and two stat blocks, KillCount and Score. Each stat block has a title and a count text.
 * Every path must exist, or Transform.Find returns null and the chained call throws.
 * SelectBg/SelectEff is bound to two fields that share one Image.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSettlePersonItemComponent:ComponentBase
    {
        [HideInInspector]
        public UnityEngine.UI.Image kuang = null;
        [HideInInspector]
        public UnityEngine.UI.Image titleIcon = null;
        [HideInInspector]
        public UnityEngine.UI.Image headPhoto = null;
        [HideInInspector]
        public UnityEngine.UI.Image headBg = null;
        [HideInInspector]
        public UnityEngine.UI.Image rankIcon = null;
        [HideInInspector]
        public UnityEngine.UI.Image diwen = null;
        [HideInInspector]
        public UnityEngine.UI.Image selectIma = null;
        [HideInInspector]
        public UnityEngine.UI.Image colorBg = null;
        [HideInInspector]
        public UnityEngine.UI.Image bg = null;
        [HideInInspector]
        public UnityEngine.UI.Image selectEff = null;
        [HideInInspector]
        public UnityEngine.UI.Image di = null;
        [HideInInspector]
        public UnityEngine.UI.Image SelectBgSelectEffI = null;
        [HideInInspector]
        public UnityEngine.UI.Text rankNum = null;
        [HideInInspector]
        public UnityEngine.UI.Text scoreCount_Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text title_Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text name_Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text guildName = null;
        [HideInInspector]
        public UnityEngine.UI.Text otherTitle_Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text otherCount_Txt = null;
        [HideInInspector]
        public UnityEngine.UI.Text scoreTitle_Txt = null;
        [HideInInspector]
        public GameObject killCount = null;
        [HideInInspector]
        public GameObject score = null;
        [HideInInspector]
        public GameObject selectBg = null;

        /// <summary>
        /// One instance covers one row; the transform passed in must be that row's root, since all
        /// paths below are relative to it.
        /// </summary>
        public StrongholdSettlePersonItemComponent(Transform transform)  : base(transform)
        {
            // Kuang lies under HeadPhoto, which lies under HeadBg, so the three images form one
            // nested chain.
            kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
            titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
            headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
            headBg = mTransform.Find("HeadBg").GetComponent<UnityEngine.UI.Image>();
            rankIcon = mTransform.Find("RankIcon").GetComponent<UnityEngine.UI.Image>();
            diwen = mTransform.Find("Diwen").GetComponent<UnityEngine.UI.Image>();
            selectIma = mTransform.Find("SelectIma").GetComponent<UnityEngine.UI.Image>();
            colorBg = mTransform.Find("ColorBg").GetComponent<UnityEngine.UI.Image>();
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            // Same path as SelectBgSelectEffI two lines down, so both fields hold the same Image.
            selectEff = mTransform.Find("SelectBg/SelectEff").GetComponent<UnityEngine.UI.Image>();
            di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
            SelectBgSelectEffI = mTransform.Find("SelectBg/SelectEff").GetComponent<UnityEngine.UI.Image>();
            rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<UnityEngine.UI.Text>();
            // The stat texts come in pairs under their group: Score holds ScoreCount_Txt and
            // ScoreTitle_Txt, and KillCount holds OtherTitle_Txt and OtherCount_Txt.
            scoreCount_Txt = mTransform.Find("Score/ScoreCount_Txt").GetComponent<UnityEngine.UI.Text>();
            // Title_Txt is nested under TitleIcon, so it sits inside the title icon's subtree.
            title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<UnityEngine.UI.Text>();
            guildName = mTransform.Find("GuildName").GetComponent<UnityEngine.UI.Text>();
            otherTitle_Txt = mTransform.Find("KillCount/OtherTitle_Txt").GetComponent<UnityEngine.UI.Text>();
            otherCount_Txt = mTransform.Find("KillCount/OtherCount_Txt").GetComponent<UnityEngine.UI.Text>();
            scoreTitle_Txt = mTransform.Find("Score/ScoreTitle_Txt").GetComponent<UnityEngine.UI.Text>();
            // KillCount and Score are also kept as GameObjects. Deactivating either one hides both
            // its title and count texts.
            killCount = mTransform.Find("KillCount").gameObject;
            score = mTransform.Find("Score").gameObject;
            // SelectBg is the parent of the selectEff image bound above.
            selectBg = mTransform.Find("SelectBg").gameObject;
        }
    }
}
