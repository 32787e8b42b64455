/*
 * Loop-scroll cell for one match in the high-arena record popup. SetData stores the
 * Arena3V3RecordData, and Draw writes the win or loss label with its color and outline, plus the
 * match time and a section line. When Arena3V3Data.IsMaxSecton accepts the section, that line also
 * shows the win points and their change.
 */
using HotUpdate.UIExtern;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{

    public class HighArenaRecordItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        public HighArenaRecordItemComponent component;

        public ItemEntity Item;
        public Arena3V3RecordData PrizeInfo;
        private HighArenaRecordPopWindow win;
        private int PrizeId;

        public HighArenaRecordItem(HighArenaRecordPopWindow win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            component = new HighArenaRecordItemComponent(transform);
        }

        public override void SetData(object data)
        {
            // Null data leaves the previous texts in place.
            base.SetData(data);
            if (data != null)
            {
                this.PrizeInfo = data as Arena3V3RecordData;
                Draw();
            }
        }
        private void Draw()
        {
            component.vic.text = this.PrizeInfo.isWin ? Lang.Ins.Get("胜") : Lang.Ins.Get("败");
            component.vic.color = this.PrizeInfo.isWin ? ColorUtil.HexToColor("fffe91") : ColorUtil.HexToColor("c9e8fb");
            if (this.PrizeInfo.isWin)
            {
                component.vic.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("704b17"));
            }
            else
            {
                component.vic.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor("213247"));
            }
            // time is divided by 1000 before formatting, and the integer cast drops any remainder.
            component.time.text = TimeUtil.FormatTimeToSconds((int)(this.PrizeInfo.time / 1000), '-');
            var sectionDB = DB.Get<Arena3V3SectionDB>(this.PrizeInfo.sectionId);
            if (ManagedSingleton<Arena3V3Data>.Ins.IsMaxSecton(sectionDB))
            {
                // A win shows +(winPoint - oldWinPoint) in green; a loss shows -(oldWinPoint -
                // winPoint) in red. Example: old 40 and new 55 on a win gives (+15); old 40 and
                // new 32 on a loss gives (-8).
                string str = this.PrizeInfo.isWin ? $"<color=#43c32f>(+{this.PrizeInfo.winPoint - this.PrizeInfo.oldWinPoint})</color>" : $"<color=#e45244>(-{this.PrizeInfo.oldWinPoint - this.PrizeInfo.winPoint})</color>";
                component.level.text = Lang.Ins.DBGet(sectionDB.name) + string.Format(Lang.Ins.Get("{0}胜点"), this.PrizeInfo.winPoint) + str;
            }
            else
            {
                // For any other section, only the localized sub-name is shown.
                component.level.text = Lang.Ins.DBGet(sectionDB.subName);
            }
        }
    }
}
