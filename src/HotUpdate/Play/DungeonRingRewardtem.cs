/*
 * Binds one row of the damage-reward list shown by DungeonRingHurtRewardWindow. A row takes either
 * a RingPrizeDB or, failing that, a GodProtectPrizeDB. It shows the level, up to two reward
 * amounts, and a marker when the level equals the window's curLevel. For GodProtectPrizeDB the
 * amounts come from GetPrize with the window's godProtectIdx, so that index must be set before
 * rows bind. The scroll view's selection state switches the selected highlight.
 */
using System.Linq;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DungeonRingRewardtem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Child widget references, built once in Initialize and reused on every SetData.
        /// </summary>
        private DungeonRingRewardtemComponent component;
        private DungeonRingHurtRewardWindow win;

        public DungeonRingRewardtem(DungeonRingHurtRewardWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new DungeonRingRewardtemComponent(transform);
            // The highlight starts hidden, and OnSelectedChanged turns it on only for the selected
            // row.
            GameObjectUtil.SetActive(component.selected,false);
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        /// <summary>
        /// 界面对象绑定
        /// </summary>
        public override void SetData(object info)
        {
            base.SetData(info);
            if (info is RingPrizeDB)
            {
                var item = info as RingPrizeDB;
                // The current-level marker compares against win.curLevel at bind time, so rows
                // bound earlier keep the marker they had then.
                component.rankTxt1.text = $"{item.level}";
                GameObjectUtil.SetActive(component.curImg, win.curLevel == item.level);
                // The first prize amount is always written. The second is cleared when there is
                // only one prize, so a row bound again does not keep the previous entry's second
                // amount.
                component.numTxt.text = item.PRIZE_CurrencyStruct.ElementAt(0).Value.ToString(2, false);
                if (item.PRIZE_CurrencyStruct != null && item.PRIZE_CurrencyStruct.Count() > 1)
                {
                    component.numTxt0.text = item.PRIZE_CurrencyStruct.ElementAt(1).Value.ToString(2, false);
                }
                else
                {
                    component.numTxt0.text = "";
                }
            }
            else
            {
                // Any info that is not a RingPrizeDB is treated as a GodProtectPrizeDB. Its
                // amounts are printed with plain ToString, not the two-argument format used above.
                GodProtectPrizeDB prize = info as GodProtectPrizeDB;
                GameObjectUtil.SetActive(component.curImg, win.curLevel == prize.level);
                component.rankTxt1.text = $"{prize.level}";
                // godProtectIdx picks which of this level's prize sets is shown; the set needs at
                // least one entry.
                var items = prize.GetPrize(win.godProtectIdx);
                component.numTxt.text = items.ElementAt(0).Value.ToString();
                if (items.Count > 1)
                {
                    component.numTxt0.text = items.ElementAt(1).Value.ToString();

                }
                else
                {
                    component.numTxt0.text = "";
                }
            }
        }

        /// <summary>
        /// 选中状态刷新
        /// </summary>
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            GameObjectUtil.SetActive(component.selected, IsSelected);
        }
    }
}
