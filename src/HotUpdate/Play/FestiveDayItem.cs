/*
 * Drives one cell of the festive task window's left-hand day list. SetData stores the zero-based
 * day index and redraws the cell. Refresh picks the cell background (selected, locked or normal),
 * shows the suo object while the day is closed and writes the day label. While registered, the
 * cell redraws on task prize status updates, and a click hands its day to the owning window's
 * OnChildSwitch.
 */
using AOT;
using Google.Protobuf;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class FestiveDayItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Owning window: its selectedDay decides which cell is highlighted, and its LoadTex2d
        /// loads every background texture.
        /// </summary>
        FestiveTaskWindow win;
        private FestiveDayItemComponent component;

        /// <summary>
        /// 显示天数
        /// </summary>
        private int day;

        /// <summary>
        /// 第几天(读配置表)
        /// </summary>
        private int label;

        //材质
        private string bg = "btn_jrrw_0.png";
        private string Selec = "btn_jrrw_1.png";
        private string Lock = "btn_jrrw_2.png";
        public FestiveDayItem(FestiveTaskWindow window)
        {
            win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new FestiveDayItemComponent(transform);
            component.bg.OnClickEvent = OnClick;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Festive_Task_Prize_Status_Update, Refresh);
            HDManager.Ins.RegisterMultHD(HDManager.GetHDID(129, day), component.hD.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Festive_Task_Prize_Status_Update, Refresh);
            HDManager.Ins.ReleaseMultHD(HDManager.GetHDID(129, day), component.hD.gameObject);
        }
        /// <summary>
        /// A day counts as open once the server date reaches OpenDate plus day days, so day 2 opens
        /// two days after OpenDate. When OpenDate converts to 0 milliseconds, every day stays
        /// closed. The selected texture wins even for a closed day. The event argument is ignored.
        /// </summary>
        private void Refresh(object d)
        {
            var curTime = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            bool open = curTime.Date >= ManagedSingleton<FestiveTaskData>.Ins.OpenDate.AddDays(day).Date;
            if (TimeUtil.GetMilliseconds(ManagedSingleton<FestiveTaskData>.Ins.OpenDate) == 0) open = false;
            if (win.selectedDay == day)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadFestiveTask + Selec, component.bg.GetComponent<Image>());
            }
            else if (open == false)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadFestiveTask + Lock, component.bg.GetComponent<Image>());
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadFestiveTask + bg, component.bg.GetComponent<Image>());
            }
            GameObjectUtil.SetActive(component.suo, !open);
            // The label is one-based: day 0 is formatted as 1.
            component.text.text = string.Format(Lang.Ins.Get("第{0}天"), day + 1);

        }
        public override void SetData(object data)
        {
            // data must be a boxed int, or the cast throws InvalidCastException.
            day = (int)data;
            Refresh(null);
        }


        private void OnClick()
        {
            win.OnChildSwitch(day);
        }
    }
}
