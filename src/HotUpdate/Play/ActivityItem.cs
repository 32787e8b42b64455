/*
 * Fills one cell of the activity list from an ActiveShowDB row: title, icon, outline colours, a
 * lock mask when the row's function is not opened, and, for activity types 11 and 12, a live state
 * label and a once-per-second countdown. Initialize runs first and builds the child lookups.
 * SetData then routes through LoadState to LoadGosWar or LoadStronghold, which fetch the
 * LimitActivityItem into activityItem and start a timer whose countdown method reads it. OnClear
 * stops both timers, and a click opens the row's function through SystemId.Open.
 */
namespace HotUpdate.Play
{
    using HotUpdate.UI;
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;
    public class ActivityItem : LoopScrollCellItemDelegate
    {
        ActivityItemComponent component;
        BaseView view;

        /// <summary>
        /// The owning view is kept because textures are loaded through its LoadTex2d.
        /// </summary>
        public ActivityItem(BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new ActivityItemComponent(transform);
            // The State label prefix does not depend on the row, so it is set once here rather
            // than in SetData.
            component.state.text = Lang.Ins.Get("当前：");
            // The click handler is wired once; OnClick reads db, so it relies on SetData having
            // run for this cell.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        public override void OnClear()
        {
            base.OnClear();
            // Both countdowns are cleared regardless of which one LoadState started, so no timer
            // keeps writing into this cell after it is cleared.
            Timer.Clear(LoadGosWarCountdown);
            Timer.Clear(StrongholdCountdown);
        }

        /// <summary>
        /// Row last passed to SetData; LoadState, the countdowns and OnClick all read it.
        /// </summary>
        ActiveShowDB db;
        public override void SetData(object data)
        {
            base.SetData(data);
            db = data as ActiveShowDB;
            // Names the GameObject after the row id, e.g. id 5 gives "ActivityItem5".
            component.mTransform.name = "ActivityItem" + db.id;
            component.title.text = Lang.Ins.DBGet(db.title);
            GameObjectUtil.SetActive(component.hD.gameObject, false);

            // The icon path is the UIAssetDefine.AtLoadGodsFight prefix plus db.Icon, loaded onto
            // the cell root's Image.
            view.LoadTex2d(UIAssetDefine.AtLoadGodsFight + db.Icon, Transform.GetComponent<Image>());
            // All three text outlines take the same hex colour from db.lineColor.
            component.title.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.lineColor));
            component.startTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.lineColor));
            component.endTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(db.lineColor));
            //功能开
            var funcClosa = SystemOpener.Ins.IsOpened(db.funcOpenId);
            GameObjectUtil.SetActive(component.mask, !funcClosa);
            if (!funcClosa)
                view.LoadTex2d(UIAssetDefine.AtLoadGodsFight + db.Mask, component.mask);

            // Time and state labels show only for an opened row whose activityType is nonzero;
            // other rows show just title and icon.
            GameObjectUtil.SetActive(component.startTxt, funcClosa && db.activityType != 0);
            GameObjectUtil.SetActive(component.endTxt, funcClosa && db.activityType != 0);
            GameObjectUtil.SetActive(component.timeDownTxt, funcClosa && db.activityType != 0);
            GameObjectUtil.SetActive(component.state, funcClosa && db.activityType != 0);
            LoadState();
        }
        void LoadState()
        {
            // Only types 11 and 12 get state text and a timer; any other type leaves those labels
            // as they were.
            switch (db.activityType)
            {
                case 11: LoadGosWar(); break;
                case 12: LoadStronghold(); break;
            }
        }
        /// <summary>
        /// Shared by the Load methods and the countdown callbacks; each countdown dereferences it,
        /// so the timers are started only after the null check.
        /// </summary>
        LimitActivityItem activityItem;
        void LoadStronghold()
        {
            activityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(db.activityType);
            // Stronghold returns early when no activity data exists; LoadGosWar does the same.
            if (activityItem == null) return;
            // Start and End have fixed labels; in any other state the label reports whether
            // StrongholdData says the player is signed up.
            if (activityItem.State == EActivityState.Start) component.stateTxt.text = Lang.Ins.Get("战斗进行中");
            else if (activityItem.State == EActivityState.End) component.stateTxt.text = $"<color=#48a4d9>{Lang.Ins.Get("清理战场中")}</color>";
            else if (ManagedSingleton<StrongholdData>.Ins.IsSignUp)
            {
                component.stateTxt.text = $"<color=#43c32f>{Lang.Ins.Get("已报名")}</color>";
            }
            else component.stateTxt.text = $"<color=#f13e2c>{Lang.Ins.Get("未报名")}</color>";

            // Only the first entry of each time array is shown, formatted with FormatTime6.
            component.startTxt.text = string.Format(Lang.Ins.Get("报名时间：{0}"), $"{TimeUtil.FormatTime6(activityItem.signUpTime[0])}-{TimeUtil.FormatTime6(activityItem.signUpEndTime[0])}");
            component.endTxt.text = string.Format(Lang.Ins.Get("开赛时间：{0}"), $"{TimeUtil.FormatTime6(activityItem.startTime[0])}-{TimeUtil.FormatTime6(activityItem.endTime[0])}");
            // Runs once right away so the labels are filled before the first timer tick one second
            // later.
            StrongholdCountdown();
            Timer.Loop(1.0f, StrongholdCountdown);
        }
        void LoadGosWar()
        {
            activityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem(db.activityType);
            if (activityItem == null) return;
            if (activityItem.State == EActivityState.Notice)
            {
                component.stateTxt.text = Lang.Ins.Get("众神准备中");
            }
            else if (activityItem.State == EActivityState.Start)
            {
                component.stateTxt.text = Lang.Ins.Get("众神激斗中");
            }
            else component.stateTxt.text = Lang.Ins.Get("暂未开启");

            // The entry window runs from startTime to enterTime and the activity window from
            // enterTime to endTime, each using the first array entry.
            component.startTxt.text = string.Format(Lang.Ins.Get("参赛时间：{0}"), $"{TimeUtil.FormatTime5(activityItem.startTime[0])}-{TimeUtil.FormatTime5(activityItem.enterTime[0])}");
            component.endTxt.text = string.Format(Lang.Ins.Get("活动时间：{0}"), $"{TimeUtil.FormatTime5(activityItem.enterTime[0])}-{TimeUtil.FormatTime5(activityItem.endTime[0])}");
            LoadGosWarCountdown();

            Timer.Loop(1.0f, LoadGosWarCountdown);
        }

        public void OnClick()
        {
            SystemId.Open(db.funcOpenId);
        }
        void StrongholdCountdown()
        {
            // End shows a finished label and empties the countdown; SignUpEnd or the enum's
            // default value count down to the start; Start counts down to the end; any other state
            // leaves the last text in place.
            if (activityItem.State == EActivityState.End) //攻城战结束
            {
                component.timeDownTxt.text = "";
                component.timeTxt.text = "<color=#48a4d9>" + Lang.Ins.Get("活动已结束") + "</color>";
            }
            else if (activityItem.State == EActivityState.SignUpEnd
                     || activityItem.State == default(EActivityState)
                     || activityItem.State == EActivityState.End)
            {
                // The difference is cast to int and then divided by 1000 before FormatTime3, e.g.
                // a difference of 90000 becomes 90.
                int e = (int)(activityItem.GetCurStartTime() - ServerTime.Ins.Time) / 1000;

                component.timeTxt.text = Lang.Ins.Get("距离开赛还有：");
                component.timeDownTxt.text = "<color=#43c32f>" + TimeUtil.FormatTime3(e) + "</color>";
            }
            else if (activityItem.State == EActivityState.Start)
            {
                int e = (int)(activityItem.GetCurEndTime() - ServerTime.Ins.Time) / 1000;
                component.timeTxt.text = Lang.Ins.Get("距离结束还有：");
                component.timeDownTxt.text = "<color=#eb8500>" + TimeUtil.FormatTime3(e) + "</color>";
            }


        }

        void LoadGosWarCountdown()
        {
            // Notice counts down to GetCurStartTime; Start counts down to the enter time until it
            // passes and then to the end time; every other state shows the ended label. Unlike
            // StrongholdCountdown, the raw difference goes to ActivityUtils.LongToString with no
            // division.
            if (activityItem.State == EActivityState.Notice)
            {
                long startTime = activityItem.GetCurStartTime();
                component.timeTxt.text = Lang.Ins.Get("众神之战即将开始：");
                component.timeDownTxt.text = "<color=#43c32f>" + ActivityUtils.LongToString(startTime - ServerTime.Ins.Time) + "</color>";
                
            }
            else if (activityItem.State == EActivityState.Start)
            {
                long startTime = activityItem.GetCurEnterTime(); //现在可以进入的时间
                long endTime = activityItem.GetCurEndTime();
                if (ServerTime.Ins.Time < startTime)
                {
                    component.timeTxt.text = Lang.Ins.Get("众神之战开始参与：");
                    component.timeDownTxt.text = "<color=#eb8500>" + ActivityUtils.LongToString(startTime - ServerTime.Ins.Time) + "</color>";
                }
                else
                {
                    component.timeTxt.text = Lang.Ins.Get("众神之战距离结束：");
                    component.timeDownTxt.text = "<color=#43c32f>" + ActivityUtils.LongToString(endTime - ServerTime.Ins.Time) + "</color>";
                }
            }
            else
            {
                component.timeTxt.text = "<color=#48a4d9>" + string.Format(Lang.Ins.Get("众神之战已结束")) + "</color>";
                component.timeDownTxt.text = "";
            }
        }
    }
}
