/*
 * Fills one row of the guild ranking list through a GuildRankItemComponent. SetData takes the rank
 * from the cell position, the totem and logo from GangtotemDB, and a badge and colored background
 * for the top three, then writes the name, level and money texts. Textures load through the owning
 * GuildRankView.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildRankItem : LoopScrollCellItemDelegate
    {
        GuildRankItemComponent component;
        private RankingGuildInfo guildInfo;
        GuildRankView view;
        public GuildRankItem(GuildRankView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildRankItemComponent(transform);
            // The level label is fixed text, so it is set once per cell instead of in each
            // SetData.
            component.level.text = Singleton<Lang>.Ins.Get("门派等级：");
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            guildInfo = data as RankingGuildInfo;
            // Cell index 0 is rank 1, so rows are ranked by their position in the data list.
            var rankInt = cellItem.CellIdx + 1;
            var db = DB.Get<GangtotemDB>(guildInfo.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + db.flag, component.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + db.icon, component.logo);
            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(rankInt), component.rank);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(103).icon, component.currencyIcon);
            // Ranks above 3 hide the colored background so that a reused cell does not keep a
            // top-three background.
            if (rankInt <= 3)
            {
                GameObjectUtil.SetActive(component.colorBg.gameObject, true);
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(rankInt), component.colorBg);
            }
            else
            {
                GameObjectUtil.SetActive(component.colorBg.gameObject, false);
            }
            component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(rankInt)}>{rankInt}</color>";
            component.name.text = guildInfo.name;
            component.levelTxt.text = $"{guildInfo.level}{Singleton<Lang>.Ins.Get("级")}";
            component.currencyTxt.text = BigInt.ToString(guildInfo.money);
        }
    }
}
