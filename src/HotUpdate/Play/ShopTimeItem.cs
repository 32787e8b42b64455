/*
 * Shows a countdown to the next Monday at 00:00 of server time, redrawn each loop of a one-second
 * Timer that OnClear stops.
 */
using System;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopTimeItem : LoopListViewItem2Delegate
    {
        private Text timeTxt;

        private int limitType;

        public override void OnClear()
        {
            base.OnClear();
            Timer.Clear(Countdown);
        }
        
        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            transform.Find("Time/DescribeTxt").GetComponent<Text>().text = Lang.Ins.Get("距离重置剩余时间：");
            timeTxt = transform.Find("Time/DescribeTxt/TimeTxt").GetComponent<Text>();
        }

        public override void SetData(object data)
        {
            // A limitType of 2 shows days. A limitType of 1 shows only hours, minutes and seconds.
            // Other values leave the text unchanged.
            limitType = (int)data;
            Countdown();
            Timer.Loop(1, Countdown);
        }

        private void Countdown()
        {
            DateTime dt = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            DayOfWeek dayOfWeek = dt.DayOfWeek;
            // A Wednesday gives 1 minus 3, which is -2, so 5 days remain. Monday gives 0, so it
            // counts to the following Monday.
            int addDays = (int)DayOfWeek.Monday - (int)dayOfWeek;
            if (addDays <= 0)
            {
                addDays += 7;
            }
            // On Wednesday at 10:00, 5 days minus 10 hours gives 4 days 14:00:00.
            TimeSpan ts = TimeSpan.FromDays(addDays) - dt.TimeOfDay;
            
            if (limitType == 2)
            {
                timeTxt.text = string.Format("{0}天 {1:00}:{2:00}:{3:00}", Math.Abs(ts.Days), Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
            }
            if (limitType == 1)
            {
                timeTxt.text = string.Format("{0:00}:{1:00}:{2:00}", Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
            }
        }
    }
}
