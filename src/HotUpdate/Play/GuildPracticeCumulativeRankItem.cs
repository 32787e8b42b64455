/*
 * Fills one reused cell of the guild cumulative damage ranking list from a
 * RankingGuildPracticeInfo. Initialize builds the component wrapper once per cell. SetData
 * rewrites the texts each time and asks the rank window on screen to load the totem, logo and rank
 * badge images.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 门派排名（累计伤害）列表的一行：名次、门派名、等级、图腾和累计伤害，画法同排名窗口里自己门派那一行
    /// </summary>
    public class GuildPracticeCumulativeRankItem : LoopScrollCellItemDelegate
    {
        private GuildPracticeCumulativeHurtRankItemComponent component;
        private TextOutline outLine;
        private RankingGuildPracticeInfo info;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildPracticeCumulativeHurtRankItemComponent(transform);
            outLine = component.rankTxt.GetComponent<TextOutline>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as RankingGuildPracticeInfo;
            // Data of any other type returns early, leaving the cell's previous texts in place.
            if (info == null)
                return;
            // 图片由正在显示的排名窗口加载，跟着窗口释放
            var win = Singleton<WindowManager>.Ins.GetShowed<GuildPracticeRankWindow>();
            component.name.text = info.name;
            component.level.text = Lang.Ins.Get("门派等级：");
            component.levelTxt.text = $"{info.level}";
            component.hurt_txt.text = info.hurt.ToString(2, false) ?? "";
            var totemDB = DB.Get<GangtotemDB>(info.totem);
            // With no rank window showing, the images keep whatever they showed before; a missing
            // totem row skips only the totem and logo images.
            if (win != null)
            {
                if (totemDB != null)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadGuild + totemDB.flag, component.totem);
                    win.LoadTex2d(UIAssetDefine.AtLoadGuild + totemDB.icon, component.logo);
                }
                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.Rank), component.rank);
            }
            // The rank number is colored with rich text, and its outline is recolored per rank
            // when the label has a TextOutline.
            component.rankTxt.text = $"<color={UIConfigure.GetRankingColor(info.Rank)}>{info.Rank}</color>";
            if (outLine != null)
                outLine.ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.Rank)));
        }
    }
}
