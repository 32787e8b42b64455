/*
 * Shows a poster for one limited-time activity: its name, titles, reward preview list, time range
 * and, for type 11, a countdown to the moment entry opens. SwitchView receives the activity type
 * as data, looks up the LimitActivityItem and fills the component built in OnInited. OnTimer then
 * ticks once a second until the countdown reaches zero. OnUnRegister stops the timer and empties
 * the reward list, and the Go button opens the activity by its type and closes the window.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using UnityEngine;
    
    public class ActivityPosterWindow : DoWindow
    {
        UIExtern.LoopScrollCellList eainsPack;

        LimitActivityItem activityItem;

        private GuildActivityPoster2Component component;
        

        public ActivityPosterWindow()
        {
            LoadViewPrefab("Activity/ActivityPoster.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }


        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildActivityPoster2Component(Transform);
            eainsPack = component.earningsPack.GetComponent<UIExtern.LoopScrollCellList>();
            // Each reward cell gets this window as its owner.
            eainsPack.SetItemLogicDelegate(() => new GodsFightPrizePropItem(this));
            component.go_Btn.OnClickEvent = OnBtnGo;
            component.close_Btn.OnClickEvent = Close;
            component.aquireTxt.text = Lang.Ins.Get("奖励预览");
            component.go_Txt.text = Lang.Ins.Get("立即前往");
        }

        long sceneStartTime;
        protected override void OnRegister()
        {
            base.OnRegister();
            // Resets the countdown target before SwitchView sets a new one.
            sceneStartTime = 0;  
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Timer.Clear(OnTimer);
            eainsPack.Clear(true);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed int activity type; if no activity matches, the window keeps
            // whatever was shown before.
            activityItem = ManagedSingleton<ActivityData>.Ins.GetLimitActivityItem((int)data);
            if (activityItem == null) return;
            component.title_txt.text = Lang.Ins.DBGet(activityItem.db.name);

            // rewardShow is parsed by ItemAnalysis into the items the reward list displays.
            var rewards = ItemAnalysis.Ins.GetItemByString(activityItem.db.rewardShow);
            eainsPack.SetDataList(rewards);

            component.title_txt1.text = activityItem.db.title1;
            component.title_txt2.text = activityItem.db.title2;

            if (activityItem.db.type == 11)
            {
                GameObjectUtil.SetActive(component.leftTimeTxt, true);
                var time = ServerTime.Ins.Time;
                if (activityItem != null)
                {
                    sceneStartTime = activityItem.GetCurEnterTime();
                    // A target of zero or less skips the timer and shows the entry-closed message
                    // straight away.
                    if (sceneStartTime > 0)
                    {
                        OnTimer();
                        Timer.Loop(1.0f, OnTimer);
                    }
                    else
                    {
                        component.leftTimeTxt.text = Lang.Ins.Get("可参与时间已过，无法再进入");
                    }
                }
                // Type 11 shows a daily enter-to-end range with FormatTime5; other types show a
                // start-to-end range with FormatTime6.
                component.timeTxt.text = $"{Lang.Ins.Get("每天")}{TimeUtil.FormatTime5(activityItem.enterTime[0])}-{TimeUtil.FormatTime5(activityItem.endTime[0])}";
            }
            else
            {
                GameObjectUtil.SetActive(component.leftTimeTxt, false);
                component.timeTxt.text = $"{TimeUtil.FormatTime6(activityItem.startTime[0])}-{TimeUtil.FormatTime6(activityItem.endTime[0])}";
            }
        }
        
        private void OnTimer()
        {
            var serverTime = ServerTime.Ins.Time;
            var leftTime = sceneStartTime - serverTime;
            // Once the target time is reached the timer removes itself, so the closed message is
            // written only once.
            if (leftTime > 0)
            {
                component.leftTimeTxt.text = string.Format(Lang.Ins.Get("参与倒计时：{0}"), ActivityUtils.LongToString(leftTime));
            }
            else
            {
                Timer.Clear(OnTimer);
                component.leftTimeTxt.text = Lang.Ins.Get("可参与时间已过，无法再进入");
            }
        }

        private void OnBtnGo()
        {
            if (activityItem != null) ActivityUtils.OpenActivity(activityItem.db.type);
            Close();
        }
    }
}
