/*
 * Fills one row of the guild ranking list from a RankingGuildInfo. Initialize finds the row's
 * images and texts once by child path. SetData runs for each data item the scroll list gives the
 * cell: it derives the rank from the cell index, then loads the totem, logo, rank badge and
 * currency icon through the owning GuildRankView before writing the texts.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildInfoRankItem : LoopScrollCellItemDelegate
    {
        private Image colorBg;
        private Image rankBg;
        private Image totem;
        private Image logo;
        private Image currencyIcon;
        private Text rankTxt;
        private Text name;
        private Text levelTxt;
        private Text currencyTxt;
        private RankingGuildInfo guildInfo;
        GuildRankView view;
        /// <summary>
        /// The owning view is kept so every texture in this row loads through its LoadTex2d.
        /// </summary>
        public GuildInfoRankItem(GuildRankView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // These child paths must match the row prefab; a missing child makes Find return null
            // and the GetComponent call after it throw.
            colorBg = transform.Find("ColorBg").GetComponent<Image>();
            rankBg = transform.Find("Rank").GetComponent<Image>();
            totem = transform.Find("Totem").GetComponent<Image>();
            logo = transform.Find("Totem/Logo").GetComponent<Image>();
            currencyIcon = transform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            rankTxt = transform.Find("Rank/RankTxt").GetComponent<Text>();
            name = transform.Find("Name").GetComponent<Text>();
            levelTxt = transform.Find("Level/LevelTxt").GetComponent<Text>();
            currencyTxt = transform.Find("Currency/CurrencyTxt").GetComponent<Text>();
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            // data must be a RankingGuildInfo, because the lines below read its fields with no
            // null check.
            guildInfo = data as RankingGuildInfo;
            // Rank is 1-based and follows the cell position, so cell 0 shows rank 1; the list
            // order is taken as the rank order.
            var rankInt = cellItem.CellIdx + 1;
            var db = DB.Get<GangtotemDB>(guildInfo.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + db.flag, totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + db.icon, logo);
            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rankInt), rankBg);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(103).icon, currencyIcon);
            // Only ranks 1 to 3 get a colored background; other ranks hide it so a reused cell
            // does not keep an earlier top-three background.
            if (rankInt <= 3)
            {
                GameObjectUtil.SetActive(colorBg.gameObject, true);
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rankInt), colorBg);
            }
            else
            {
                GameObjectUtil.SetActive(colorBg.gameObject, false);
            }
            // The rank number is wrapped in a rich-text color tag whose value comes from
            // GetRankingColor for that rank.
            rankTxt.text = $"<color={UIConfigure.GetRankingColor(rankInt)}>{rankInt}</color>";
            name.text = guildInfo.name;
            levelTxt.text = $"{guildInfo.level}{Singleton<Lang>.Ins.Get("级")}";
            currencyTxt.text = BigInt.ToString(guildInfo.money);
        }
    }
}
