/*
 * Fills one reward tier row in a scrolling list: an optional coloured rank background, a rank or
 * survivor label, and a nested list of the tier's prize items.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using AOT;
using HotUpdate.Socket;
using HotUpdate.UI;
using Object = UnityEngine.Object;
using Sequence = DG.Tweening.Sequence;

namespace HotUpdate.Play
{
    public class GodsFightPrizeItem : LoopScrollCellItemDelegate
    {
        private GodsPrizeComponent component;
        private BaseView win;
        private GodsFightPrizeInfo info;
        
        private LoopScrollCellList loopScrollCellList;
        
        /// <summary>
        /// The window is used to load textures and is passed on to every nested prize cell.
        /// </summary>
        public GodsFightPrizeItem(BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {

            
            base.Initialize(item, trans);
            component = new GodsPrizeComponent(trans);
            loopScrollCellList = component.cellGroup.GetComponent<LoopScrollCellList>();
            loopScrollCellList.SetItemLogicDelegate(()=>{return new GodsFightPrizePropItem(win);});
        }

        public override void SetData(object data)
        {
            // Null data leaves the row as it was.
            if (data != null)
            {
                info = (GodsFightPrizeInfo) data;
                GameObjectUtil.SetActive(component.mTransform, true);
                // Only tiers with rankidx 0 to 2 get the coloured background; the colour index is
                // rankidx + 1, so tier 0 uses colour 1.
                GameObjectUtil.SetActive(component.colorBg, info.rankidx < 3);
                if (info.rankidx < 3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.rankidx + 1), component.colorBg);
                }
                string rank;

                // Type 0 is a survivor tier: a rankMin of 0 shows rankMax as a percentage,
                // otherwise as a count. Other types show one place when both bounds match, or a
                // range, so 4 and 10 give place 4-10.
                if (info.type == 0)
                {
                    if (info.rankMin == 0)
                    {
                        rank = string.Format(Lang.Ins.Get("人数剩余/n{0}%"), info.rankMax);
                    }
                    else
                    {
                        rank = string.Format(Lang.Ins.Get("人数剩余/n{0}"), info.rankMax);
                    }
                }
                else if (info.rankMax == info.rankMin)
                {
                    rank = Lang.Ins.Get("第") + info.rankMax.ToString() + Lang.Ins.Get("名");
                }
                else
                {
                    rank = Lang.Ins.Get("第") + info.rankMin + "-" + info.rankMax + Lang.Ins.Get("名");
                }
                component.rankNum.text = rank;
                
                loopScrollCellList.SetDataList(info.prizeLs);
                

            }
            
        }
    }
}
