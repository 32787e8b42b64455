/*
 * Fills one row of the guild ranking shown at settlement. Initialize binds the widgets and fixed
 * labels for each reused cell. SetData draws the rank, totem flag and logo, name, level, score and
 * occupied count from a RankingStrongholdGuildInfo. The row for the player's own guild is
 * highlighted.
 */
using UnityEngine;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    public class StrongholdSettleGuildItem : LoopScrollCellItemDelegate
    {
        private BaseView view;
        private StrongholdSettleGuildItemComponent component;

        private RankingStrongholdGuildInfo info;

        public StrongholdSettleGuildItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new StrongholdSettleGuildItemComponent(transform);

            component.level.text = Singleton<Lang>.Ins.Get("公会等级：");
            component.occupyTxt.text = Singleton<Lang>.Ins.Get("占领据点");
            component.scoreTxt.text = Singleton<Lang>.Ins.Get("门派战绩");
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            info = data as RankingStrongholdGuildInfo;

            // The background is toggled on every row so a reused cell drops an earlier top-three
            // background; its texture loads only for ranks 1 to 3.
            GameObjectUtil.SetActive(component.colorBg, info.Rank <= 3);

            view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rankIcon);
            component.rankNum.text = string.Format("<color={0}>{1}</color>", UIConfigure.GetRankingColor(info.Rank), info.Rank);
            if (info.Rank <= 3)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.Rank), component.colorBg);
            }

            var gsDB = DB.Get<GangtotemDB>(info.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + gsDB.flag, component.totem);
            view.LoadTex2d(UIAssetDefine.AtLoadGuild + gsDB.icon, component.logo);

            // Unlike the live guild ranking row, the name has no server prefix.
            component.name.text = info.GuildName;

            component.levelTxt.text = info.level.ToString();
            component.scoreCountTxt.text = info.score.ToString();
            component.occupyCountTxt.text = info.count.ToString();


            // Both highlight widgets use the same check against the player's guild id, so they
            // show and hide together, including on reused cells.
            GameObjectUtil.SetActive(component.selectBg, ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(info.guildId));
            GameObjectUtil.SetActive(component.selectIma, ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(info.guildId));
        }
    }
}
