/*
 * Fills one floor row of the big-prize chooser. Draw works out which prize id this floor has
 * chosen and writes the floor title. Refresh hands the floor's prize id list to a nested loop list
 * of LuckPrizeItem cells, which read ChooseID and info back through this row.
 */
using AOT;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class LuckDrawChooseItem : LoopScrollCellItemDelegate
    {
        public LuckDrawInfo info;
        public LuckDrawChooseView win;
        private LuckDrawItemComponent component;
        private LoopScrollCellList rankGroup;
        public int ChooseID;
        public int BigPrizeID;

        public LuckDrawChooseItem(LuckDrawChooseView window)
        {
            win = window;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new LuckDrawItemComponent(transform);
            rankGroup = component.cellGroup.GetComponent<LoopScrollCellList>();
            rankGroup.SetItemLogicDelegate(() =>
            {
                return new LuckPrizeItem(this);
            });
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as LuckDrawInfo;
            Draw();
            Refresh();
        }
        public void Draw()
        {
           int curChooseIdx =-1;
            // Earlier floors read their recorded choice from selectPrizeIdx when the array reaches
            // that far; the current floor uses BigPrize; later floors stay at -1.
            if (info.groupIdx < ManagedSingleton<LuckDrawData>.Ins.groupIdx)
            {
                curChooseIdx = ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx.Length > info.groupIdx ? ManagedSingleton<LuckDrawData>.Ins.selectPrizeIdx[info.groupIdx]: -1;
            }
            else if (info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx)
            {
                curChooseIdx = ManagedSingleton<LuckDrawData>.Ins.BigPrize;
            }

            if (curChooseIdx>=0)
            {
                BigPrizeID = info.prizeList[curChooseIdx];
                ChooseID = BigPrizeID;
                // Only the current floor seeds the window's BigPrizeID, so the OK button can
                // confirm a choice that already exists.
                if (info.groupIdx == ManagedSingleton<LuckDrawData>.Ins.groupIdx)
                {
                    win.BigPrizeID = ChooseID;
                }
            }
            else
            {
                BigPrizeID = -1;
            }
            // The chance shown is 1 / cellCount as a rounded percentage: 9 cells give 11.11, shown
            // as 11.
            component.time_txt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}场·可选(抽中的概率：{1}%)"), info.groupIdx+1, Mathf.Round(1.0f / info.cellCount * 100.0f));
        }
        public void Refresh()
        {
            rankGroup.SetDataList(info.prizeList);
        }
        public void RefreshAll()
        {
            // Rebinds the nested cells so that a new ChooseID moves the selection marker.
            rankGroup.RefreshAllItem();
        }
    }
}
