/*
 * Fills one row of the top-rank prize list: a rank bracket and a nested scroll list of its
 * rewards. Initialize builds the component and tells the nested LoopScrollCellList to create a
 * TopRankCellItem for each reward cell. SetData then sets the bracket visuals and hands the parsed
 * prizes to that list.
 */
using AOT;
using Google.Protobuf;
using Google.Protobuf.Collections;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TopRankPrizeItem : LoopScrollCellItemDelegate
    {
        private TopRankPrizeComponent component;
        private TopRankMainWindow win;
        private TopRankInfoItem info;
        private LoopScrollCellList loopScrollCellList;
        
        public TopRankPrizeItem(TopRankMainWindow win)
        {
            this.win = win;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new TopRankPrizeComponent(trans);
            loopScrollCellList = component.cellGroup.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            loopScrollCellList.SetItemLogicDelegate(() => new TopRankCellItem(win));
        }

        public override void SetData(object data)
        {
            // Null data leaves the cell as it is.
            if (data != null)
            {
                info = data as TopRankInfoItem;
                GameObjectUtil.SetActive(component.mTransform, true);
                GameObjectUtil.SetActive(component.colorBg, info.idx <= 3);
                GameObjectUtil.SetActive(component.rankIcon, info.idx <= 3);
                // Only positions 1 to 3 get the colored background and rank icon; all other
                // positions hide both.
                if (info.idx <= 3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.idx), component.colorBg);
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.idx), component.rankIcon);

                }
                string rankData = null;
                // A one-rank bracket shows a single number and a range shows min-max, e.g. rankMin
                // 4 and rankMax 10 give 4-10.
                if (info.rankMax == info.rankMin)
                {
                    rankData = info.rankMax.ToString();
                }
                else
                {
                    rankData = string.Format("{0}-{1}", info.rankMin, info.rankMax);
                }
                component.rankNum.text = "<color=" + UIConfigure.GetTopRankingColor(info.idx) + ">" +rankData + "</color>";
                loopScrollCellList.SetDataList(CommonUtil.GetPrizeItemData(info.prizeProto));
            }
        }
    }
}
