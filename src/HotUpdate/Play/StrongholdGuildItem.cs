/*
 * Fills one guild row of a stronghold ranking. A present entry gets its totem's flag and logo from
 * GangtotemDB, a server-prefixed name and a rank badge. A null entry shows a grayed placeholder
 * with the row's own rank.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdGuildItem 
    {
        private BaseView view;
        private StrongholdGuildItemComponent component;
        private RankingStrongholdGuildInfo data;
        private int rank;
        /// <summary>
        /// rank is used only for the placeholder, when SetData receives null.
        /// </summary>
        public StrongholdGuildItem(BaseView view, Transform transform, int rank)
        {
            this.view = view;
            component = new StrongholdGuildItemComponent(transform);
            this.rank = rank;
        }

        public void SetData(RankingBaseInfo info)
        {
            GameObjectUtil.SetActive(component.flogLogo, info != null);
            if(info != null)
            {
                component.flog.Gray(false);
                // info must be a RankingStrongholdGuildInfo, or the as cast gives null and
                // data.totem throws. The name shows as s12.GuildName for server 12.
                data = info as RankingStrongholdGuildInfo;
                GangtotemDB db = DB.Get<GangtotemDB>(data.totem);
                view.LoadTex2d($"{UIAssetDefine.AtLoadGuild}{db.flag}", component.flog);
                view.LoadTex2d($"{UIAssetDefine.AtLoadGuild}{db.icon}", component.flogLogo);
                component.name.text = $"s{data.guildId.ServerId}.{data.GuildName}";
                view.LoadTex2d($"{UIAssetDefine.AtLoadRank}{UIConfigure.GetRankingIcon(data.Rank)}", component.rank);
                component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(data.Rank)}>{data.Rank}</color>";
            }
            else
            {
                // The flag sprite is not reloaded here, so it keeps the sprite loaded last, shown
                // gray. The logo was already hidden above.
                component.flog.Gray(true);
                component.name.text = "???" ;
                view.LoadTex2d($"{UIAssetDefine.AtLoadRank}{UIConfigure.GetRankingIcon(rank)}", component.rank);
                component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(rank)}>{rank}</color>";
            }

        }
    }
}
