/*
 * Shows a pop-up window for finding friends, with one scroll list showing either server
 * recommendations or search results. Showing the window fills the list with up to six
 * recommendations and resumes any refresh cooldown that is still running, using the end time
 * stored in FriendData. The search and refresh buttons send requests through FriendRequester, and
 * the Friend_Search and Friend_Recommend events refill the list when the data arrives. Hiding the
 * window clears the list, the stored search name and both timers, so the next showing starts
 * fresh.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FriendAddWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited, so every method that reads it depends on OnInited having run first.
        /// </summary>
        private FriendAddComponent component;
        private const int RECOMMEND_ITEM_COUNT = 6;
        /// <summary>
        /// Cooldown length in seconds; stored as milliseconds in RecommendRefreshEndTime.
        /// </summary>
        private const int REFRESH_TIME = 3;
        private InputField searchInput;
        private LoopScrollCellList list_scroll;
        /// <summary>
        /// Seconds left in the refresh cooldown, lowered by 0.1 on each timer tick.
        /// </summary>
        private float countDownTime;

        public FriendAddWindow()
        {
            LoadViewPrefab("Friend/FriendAdd.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, which is only assigned in OnInited.
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Must come before the bind calls and the list lookup, which all read component.
            component = new FriendAddComponent(Transform);
            BindInput();
            BindBtn();
            list_scroll = component.list_scroll.GetComponent<LoopScrollCellList>();
            list_scroll.SetItemLogicDelegate(() => new FriendAddItem(this));
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("添加好友");
            component.refresh_txt.text = Lang.Ins.Get("刷新");
            component.place_holder_txt.text = Lang.Ins.Get("点击输入好友名称");
            component.close_txt.text = Lang.Ins.Get("点击任意位置关闭界面");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask_btn, true);
            searchInput.text = string.Empty;
            component.desc_txt.text = Lang.Ins.Get("好友人数：{0}/{1}", ManagedSingleton<FriendData>.Ins.GetFriends().Count, ManagedSingleton<FriendData>.Ins.FriendMaxSize);
            // The end time and server time are in milliseconds. For example, 2500 ms left gives
            // 2.5 seconds, and the label shows "3s".
            countDownTime = ManagedSingleton<FriendData>.Ins.RecommendRefreshEndTime - ServerTime.Ins.Time;
            if (countDownTime > 0)
            {
                countDownTime *= 0.001f;
                StartTimerRecommendRefresh();
            }
            else
            {
                component.refresh_txt.text = Lang.Ins.Get("刷新");
            }

            RefreshRecommend();
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask_btn, false);
            list_scroll.Clear();
            // Clearing this lets OnBtnSearch resend the same name after the window is reopened.
            ManagedSingleton<FriendData>.Ins.SearchName = string.Empty;
            Timer.Clear(OnTimerRecommendRefresh);
            Timer.Clear(ManagedSingleton<FriendModule>.Ins.OnTimerSearch);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Friend_Search, OnFriendSearch);
            EventModule.Ins.WatchEvent(EventId.Friend_Recommend, OnFriendRecommend);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Friend_Search, OnFriendSearch);
            EventModule.Ins.RemoveEvent(EventId.Friend_Recommend, OnFriendRecommend);
        }

        /// <summary>
        /// When no cached recommendations exist, shows the empty message and asks the server; the
        /// answer arrives through OnFriendRecommend.
        /// </summary>
        private void RefreshRecommend()
        {
            List<FriendInfo> recommendList = ManagedSingleton<FriendData>.Ins.GetRecommendList(RECOMMEND_ITEM_COUNT);
            list_scroll.LocateTop();
            list_scroll.SetDataList(recommendList);
            if (recommendList.Count == 0)
            {
                component.no_txt.text = Lang.Ins.Get("暂无更多好友推荐...");
                BaseRequester<FriendRequester>.Ins.Recommend();
            }
            else
            {
                component.no_txt.text = string.Empty;
            }
        }

        /// <summary>
        /// When init is true, scrolls back to the top; otherwise it keeps the scroll position while
        /// the data is replaced.
        /// </summary>
        private void RefreshSearch(bool init)
        {
            List<FriendInfo> infos = ManagedSingleton<FriendData>.Ins.GetSearchList();
            if (init)
            {
                list_scroll.LocateTop();
                list_scroll.SetDataList(infos);
            }
            else
            {
                list_scroll.SetDataList(infos);
            }
        }

        private void StartTimerRecommendRefresh()
        {
            // The clamp keeps the first label at or below REFRESH_TIME, even if the stored end
            // time is further away.
            component.refresh_txt.text =
                (Mathf.Min(Mathf.CeilToInt(countDownTime), REFRESH_TIME) + "s");
            Timer.Loop(0.1f, OnTimerRecommendRefresh);
        }

        /// <summary>
        /// Ticks every 0.1 s. For example, 2.5 shows "3s" until the value falls to 2.0, which shows
        /// "2s". At zero or below, the timer stops itself and the refresh label comes back.
        /// </summary>
        private void OnTimerRecommendRefresh()
        {
            countDownTime -= 0.1f;
            if (countDownTime <= 0)
            {
                Timer.Clear(OnTimerRecommendRefresh);
                component.refresh_txt.text = Lang.Ins.Get("刷新");
            }
            else
            {
                component.refresh_txt.text = Mathf.CeilToInt(countDownTime) + "s";
            }
        }

        #region ButtonFunc

        private void BindInput()
        {
            searchInput = component.search_input.GetComponent<InputField>();
        }

        private void BindBtn()
        {
            component.mask_btn.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
            component.search_btn.OnClickEvent = OnBtnSearch;
            component.refresh_btn.OnClickEvent = OnBtnRefresh;
        }

        /// <summary>
        /// An empty input shows a tip, and repeating the current search name does nothing, so no
        /// duplicate request is sent. Otherwise it records the name, resets SearchFailed, restarts
        /// the one-second FriendModule search timer and sends the request.
        /// </summary>
        private void OnBtnSearch()
        {
            if (string.IsNullOrEmpty(searchInput.text))
            {
                list_scroll.Clear(false);
                string text = Lang.Ins.Get("输入栏不能为空，请重新输入");
                TipsUtils.OpenTips(text);
                return;
            }
            if (ManagedSingleton<FriendData>.Ins.SearchName == searchInput.text)
            {
                return;
            }

            list_scroll.Clear(false);
            ManagedSingleton<FriendData>.Ins.SearchName = searchInput.text;
            ManagedSingleton<FriendData>.Ins.SearchFailed = false;
            Timer.Clear(ManagedSingleton<FriendModule>.Ins.OnTimerSearch);
            Timer.Once(1, ManagedSingleton<FriendModule>.Ins.OnTimerSearch);
            BaseRequester<FriendRequester>.Ins.Search(searchInput.text);
        }

        /// <summary>
        /// Refused while the stored cooldown end time is still ahead of server time. Otherwise it
        /// drops the current search, starts a new three-second cooldown and shows the
        /// recommendation list again.
        /// </summary>
        private void OnBtnRefresh()
        {
            if (ManagedSingleton<FriendData>.Ins.RecommendRefreshEndTime - ServerTime.Ins.Time > 0)
            {
                string text = Lang.Ins.Get("操作太频繁了，休息一下吧！");
                TipsUtils.OpenTips(text);
                return;
            }
            ManagedSingleton<FriendData>.Ins.SearchName = string.Empty;
            searchInput.text = string.Empty;
            // REFRESH_TIME * 1000 turns seconds into the millisecond scale used by ServerTime.
            ManagedSingleton<FriendData>.Ins.RecommendRefreshEndTime = ServerTime.Ins.Time + REFRESH_TIME * 1000;
            countDownTime = REFRESH_TIME;
            StartTimerRecommendRefresh();
            RefreshRecommend();
        }

        #endregion

        #region EVENT

        private void OnFriendSearch(object data)
        {
            // The event payload must be a bool; it is passed on as the init flag.
            RefreshSearch((bool)data);
        }

        private void OnFriendRecommend()
        {
            List<FriendInfo> infos = ManagedSingleton<FriendData>.Ins.GetRecommendList(RECOMMEND_ITEM_COUNT);
            // Clears the empty message even when the returned list is empty.
            component.no_txt.text = string.Empty;
            list_scroll.LocateTop();
            list_scroll.SetDataList(infos);
        }

        #endregion
    }
}
