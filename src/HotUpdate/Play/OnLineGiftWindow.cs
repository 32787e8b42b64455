/*
 * A full-screen window that lists the online gift groups and shows the time left until the next
 * server-day midnight. OnInited builds the widgets and the group list. Each OnShow stretches the
 * window, sets the title, starts the countdown and reloads the groups from OnLineGiftData. A daily
 * reset restarts the countdown while the window is registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using HotUpdate;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;


namespace HotUpdate.Play
{
    public class OnLineGiftWindow : UIView
    {
        OnLineGiftComponent component;
        LoopScrollCellList groupList;

        int countDown;

        public OnLineGiftWindow()
        {
            // The prefab is requested at construction, before OnInited builds the component from
            // it.
            LoadViewPrefab("OnLineGift/OnLineGift.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new OnLineGiftComponent(Transform);
            groupList = component.scrollView.GetComponent<LoopScrollCellList>();
            // Each group cell gets its own OnLineGiftGroupItem with this window as the view for
            // texture loading.
            groupList.SetItemLogicDelegate(() => { return new OnLineGiftGroupItem(this); });
            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();

            // Zero offsets make the window fill its parent's anchor area.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
            SetTitle();
            SetCountDown();
            RefreshView();
        }

        /// <summary>
        /// Uses the name of the FreeEntranceTabDB row for this system; when no row matches, the
        /// text set in OnFixedLanguage stays.
        /// </summary>
        void SetTitle()
        {
            foreach (var pair in DB.GetAll<FreeEntranceTabDB>())
            {
                if (pair.Value.SystemId == (int)FunctionId.OnLineGift)
                {
                    component.title.text = Singleton<Lang>.Ins.DBGet(pair.Value.name);
                    return;
                }
            }
        }

        protected override void OnHide()
        {
           
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title.text = Singleton<Lang>.Ins.Get("在线奖励");
            component.bottomTxt.text = Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, SetCountDown);
        }

        protected override void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, SetCountDown);
            base.OnUnRegister();
        }


        void RefreshView()
        {
            List<OnLineGiftGroupInfo> lGroup = ManagedSingleton<OnLineGiftData>.Ins.GetGroupInfoList();
            groupList.SetDataList(lGroup);
        }

        void BindBtn()
        {
        }

        void SetCountDown()
        {
            // Called once directly, so the text is filled before the first timer tick.
            OnTimerUpdate();
            Timer.Loop(1, OnTimerUpdate);
        }

        void OnTimerUpdate()
        {
            DateTime date = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            // Time left until the next server midnight; for example, a server time of 22:30:15
            // gives 1:29:45.
            var s = date.Date.AddDays(1) - date;
            component.timeTxt.text = TimeUtil.GetDayString(s);
        }

    }

}
