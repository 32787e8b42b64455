/*
 * Fills one row of the stronghold-battle guild ranking list. The list calls Initialize once for
 * each reused cell, which binds the row's widgets and sets the fixed localized labels. It then
 * calls SetData with a RankingStrongholdGuildInfo each time the row is shown. Ranks 1 to 3 get an
 * extra coloured background, the guild's totem record supplies the flag and logo textures, and the
 * guild name is prefixed with its server id.
 */
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdGuildRankItem : LoopScrollCellItemDelegate
    {
        private BaseView view;
        private StrongholdGuildRankItemComponent component;

        private RankingStrongholdGuildInfo info;

        public StrongholdGuildRankItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // The component must be built here because SetData reads its widgets and has no setup
            // of its own.
            component = new StrongholdGuildRankItemComponent(transform);

            component.level.text = Singleton<Lang>.Ins.Get("门派等级：");
            component.scoreTxt.text = Singleton<Lang>.Ins.Get("据点战战绩");
            component.occupyTxt.text = Singleton<Lang>.Ins.Get("占领据点");
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            info = data as RankingStrongholdGuildInfo;

            // The background is toggled on every call so a reused cell does not keep a top-three
            // background from an earlier row. Its texture is loaded only when the row shows it.
            GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);

            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rank);
            component.rankTxt.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank);
            if (info.Rank <= 3)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
            }

            var gsDB = DB.Get<GangtotemDB>(info.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + gsDB.flag, component.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + gsDB.icon, component.logo);

            // Example: server id 12 and guild name X give "s12.X".
            component.name.text = $"s{info.guildId.ServerId}." + info.GuildName;

            component.levelTxt.text = info.level.ToString();
            component.scoreCount.text = info.score.ToString();
            component.occupyCount.text = info.count.ToString();
        }
    }
}
