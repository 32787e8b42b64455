/*
 * Loop-scroll cell for one ranking-reward tier, read from an Arena3V3RankAwardDB row. SetData
 * turns the row's rank range into a label and shows the color background for the top three tiers.
 * It then builds a CommonItemData list from the item strings and the silver, bound-gold and
 * prestige amounts. A nested LoopScrollCellList draws that list through TopRankCellItem cells.
 */
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HighArenaRankLevelPrizeItem : LoopScrollCellItemDelegate
    {
        private HighArenaRankPrizeShowItemComponent component;
        private HighArenaRankingWindow win;
        private Arena3V3RankAwardDB info;
        private LoopScrollCellList loopScrollCellList;

        public HighArenaRankLevelPrizeItem(HighArenaRankingWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);

            component = new HighArenaRankPrizeShowItemComponent(trans);

            //奖励
            loopScrollCellList = component.cellGroup.GetComponent<LoopScrollCellList>();
            // Each nested reward cell is a new TopRankCellItem sharing the ranking window.
            loopScrollCellList.SetItemLogicDelegate(() => { return new TopRankCellItem(win); });
        }

        public override void SetData(object data)
        {
            if (data != null)
            {
                info = data as Arena3V3RankAwardDB;
                GameObjectUtil.SetActive(component.mTransform, true);
                GameObjectUtil.SetActive(component.colorBg, info.id + 1 <= 3);
                // ranks holds min=max. Example: "4=10" gives the label 4-10, and "2=2" gives 2.
                string[] ranks = info.ranks.Split('=');
                int min = ranks[0].ToInt();
                int max = ranks[1].ToInt();
                string rllank = null;
                if (min == max)
                    rllank = max.ToString();
                else
                    rllank = $"{min}-{max}";

                // The rank icon shows only for the first three tiers, and only when the tier
                // covers a single rank.
                GameObjectUtil.SetActive(component.rankIcon, info.id + 1 <= 3 && min == max);
                if (info.id + 1 <= 3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.id + 1), component.colorBg);
                    if (min == max)
                        win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.id + 1), component.rankIcon);
                }

                component.rankNum.text = $"<color={UIConfigure.GetTopRankingColor(info.id + 1)}>{rllank}</color>";
                List<CommonItemData> prizeList = new List<CommonItemData>();
                foreach (var itemStr in info.PRIZE_item)
                {
                    // Empty item strings add nothing.
                    if(!string.IsNullOrEmpty(itemStr)) 
                    {
                        string[] itemStrs = itemStr.Split('_');
                        // Each item string splits on the underscore into two key=value parts. Only
                        // the values are used: the first is the item id, the second the count.
                        // Example: a=1001_b=5 gives id 1001 and count 5.
                        int id = itemStrs[0].Split('=')[1].ToInt();
                        int num = itemStrs[1].Split('=')[1].ToInt();
                        prizeList.Add(new CommonItemData(id,num));
                    }
                }
                // Currencies are appended after the items, each only when its amount is above
                // zero.
                if (info.PRIZE_silver > 0)
                {
                    prizeList.Add(new CommonItemData((int)CurrencyType.Silver, info.PRIZE_silver));
                }
                if (info.PRIZE_gold_bound > 0)
                {
                    prizeList.Add(new CommonItemData((int)CurrencyType.GoldBound, info.PRIZE_gold_bound));
                }
                if (info.PRIZE_prestige > 0)
                {
                    prizeList.Add(new CommonItemData((int)CurrencyType.Prestige, info.PRIZE_prestige));
                }
                // The nested list is rebuilt from the new prize list on every SetData.
                loopScrollCellList.SetDataList(prizeList);

            }
        }
    }
}
