/*
 * Full-screen friend window whose two tabs share one scrolling list: index 0 lists friends and
 * index 1 the blacklist, both read from FriendData. Showing the window selects tab 0 and asks
 * FriendRequester for fresh data; switching tabs asks again and redraws at once from local data.
 * While registered, friend and blacklist events redraw the current tab, and online and offline
 * events refresh only the matching cell. Two hint nodes on the request button are registered under
 * FriendData's HDNodeKey. The other buttons open the rule pop-up and the setting, request and
 * add-friend windows.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Each field is found by path under the given transform. hD and friend_request_btnHDI both sit
    /// under the request button and serve as the window's hint nodes.
    /// </summary>
    public class FriendComponent
    {
        public Text title_txt;
        public Text set_txt;
        public Text txt;
        public Text tab1TxtT;
        public GameObject list_scroll;
        public Text desc_txt;
        public Text friend_request_txt;
        public Text friend_add_txt;
        public GameObject mainArea;
        public S3Button rule_btn;
        public S3Button set_btn;
        public S3Button friend_request_btn;
        public S3Button friend_add_btn;
        public S3Button close_btn;
        public GameObject friend_toggle_content;
        public GameObject friend_toggle_img;
        public GameObject blacklist_toggle_content;
        public GameObject blacklist_toggle_img;
        public SliderToggleGroupEX type_group;
        public GameObject hD;
        public GameObject friend_request_btnHDI;

        public FriendComponent(Transform trans)
        {
            title_txt = trans.Find("mainArea/centerNode/titleTxt").GetComponent<Text>();
            set_txt = trans.Find("mainArea/introduce_btn/Txt").GetComponent<Text>();
            txt = trans.Find("mainArea/backNode/type_group/friend_toggle/friend_toggle_content/Txt").GetComponent<Text>();
            tab1TxtT = trans.Find("mainArea/backNode/type_group/blacklist_toggle/blacklist_toggle_content/Txt").GetComponent<Text>();
            list_scroll = trans.Find("mainArea/list_view").gameObject;
            desc_txt = trans.Find("mainArea/desc_txt").GetComponent<Text>();
            friend_request_txt = trans.Find("mainArea/friend_request_btn/friend_request_txt").GetComponent<Text>();
            friend_add_txt = trans.Find("mainArea/friend_add_btn/friend_add_txt").GetComponent<Text>();
            mainArea = trans.Find("mainArea").gameObject;
            rule_btn = trans.Find("mainArea/introduce_btn").GetComponent<S3Button>();
            set_btn = trans.Find("mainArea/set_btn").GetComponent<S3Button>();
            friend_request_btn = trans.Find("mainArea/friend_request_btn").GetComponent<S3Button>();
            friend_add_btn = trans.Find("mainArea/friend_add_btn").GetComponent<S3Button>();
            close_btn = trans.Find("mainArea/centerNode/closeBtn").GetComponent<S3Button>();
            friend_toggle_content = trans.Find("mainArea/backNode/type_group/friend_toggle/friend_toggle_content").gameObject;
            friend_toggle_img = trans.Find("mainArea/backNode/type_group/friend_toggle/friend_toggle_img").gameObject;
            blacklist_toggle_content = trans.Find("mainArea/backNode/type_group/blacklist_toggle/blacklist_toggle_content").gameObject;
            blacklist_toggle_img = trans.Find("mainArea/backNode/type_group/blacklist_toggle/blacklist_toggle_img").gameObject;
            type_group = trans.Find("mainArea/backNode/type_group").GetComponent<SliderToggleGroupEX>();
            hD = trans.Find("mainArea/friend_request_btn/HDI").gameObject;
            friend_request_btnHDI = trans.Find("mainArea/friend_request_btn/friend_request_btnHDI").gameObject;
        }
    }

    public class FriendWindow : DoWindow
    {
        private FriendComponent component = null;
        private LoopScrollCellList list_scroll;
        private SliderToggleGroupEX type_toggle_group;
        /// <summary>
        /// 0 shows friends and 1 the blacklist. Any other value makes Refresh draw nothing.
        /// </summary>
        private int selectedType;

        public FriendWindow()
        {
            LoadViewPrefab("Friend/Friend.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            // Reads component, so OnInited must have run first.
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<UnityEngine.RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new FriendComponent(Transform);
            BindToogle();
            BindBtn();
            list_scroll = component.list_scroll.GetComponent<LoopScrollCellList>();
            // Cells are FriendNormalItem bound to this window, and the same cell class draws both
            // tabs.
            list_scroll.SetItemLogicDelegate(() =>
            {
                return new FriendNormalItem(this);
            });
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("好友");
            component.set_txt.text = Singleton<Lang>.Ins.Get("设置");
            component.txt.text = Singleton<Lang>.Ins.Get("好友");
            component.tab1TxtT.text = Singleton<Lang>.Ins.Get("黑名单");
            component.friend_request_txt.text = Singleton<Lang>.Ins.Get("好友申请");
            component.friend_add_txt.text = Singleton<Lang>.Ins.Get("添加好友");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_Get, OnFriendGet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_FriendAdd, OnFriendAdd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_FriendRemove, OnFriendRemove);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_BlackListAdd, OnBlackListAdd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_BlackListRemove, OnBlackListRemove);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_Online, OnFriendOnline);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_Offline, OnFriendOffline);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_Get, OnFriendGet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_FriendAdd, OnFriendAdd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_FriendRemove, OnFriendRemove);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_BlackListAdd, OnBlackListAdd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_BlackListRemove, OnBlackListRemove);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_Online, OnFriendOnline);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_Offline, OnFriendOffline);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Both nodes register under the same key. OnUnRegisterHD releases each one with that
            // key.
            Singleton<HDManager>.Ins.RegisterMultHD(ManagedSingleton<FriendData>.Ins.HDNodeKey, component.hD);
            Singleton<HDManager>.Ins.RegisterMultHD(ManagedSingleton<FriendData>.Ins.HDNodeKey, component.friend_request_btnHDI);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            Singleton<HDManager>.Ins.ReleaseMultHD(ManagedSingleton<FriendData>.Ins.HDNodeKey, component.hD);
            Singleton<HDManager>.Ins.ReleaseMultHD(ManagedSingleton<FriendData>.Ins.HDNodeKey, component.friend_request_btnHDI);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // selectedType is already 0 when child 0 is turned on, so OnToggleGroupSwitchType
            // returns without redrawing. OnShow itself does not call Refresh; the list is drawn
            // when an event handler such as OnFriendGet runs.
            selectedType = 0;
            type_toggle_group.childs[selectedType].isOn = true;
            BaseRequester<FriendRequester>.Ins.Get();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The list is cleared on hide; it is filled again by a later Refresh.
            list_scroll.Clear(true);
        }

        private void Refresh()
        {
            switch (selectedType)
            {
                case 0:
                    RefreshFriend();
                    break;
                case 1:
                    RefreshBlackList();
                    break;
            }
        }

        private void RefreshFriend()
        {
            List<FriendInfo> friends = ManagedSingleton<FriendData>.Ins.GetFriends();
            // Shows the count against the maximum. For example, 12 friends and a maximum of 50
            // fill the placeholders with 12 and 50.
            component.desc_txt.text = Singleton<Lang>.Ins.Get("好友人数：{0}/{1}", friends.Count, ManagedSingleton<FriendData>.Ins.FriendMaxSize);
            // Every redraw scrolls back to the top, including redraws caused by friend events.
            list_scroll.LocateTop();
            list_scroll.SetDataList(friends);
        }

        private void RefreshBlackList()
        {
            List<FriendInfo> blackLists = ManagedSingleton<FriendData>.Ins.GetBlackLists();
            // Same layout as the friend count, using the blacklist size and BlackListMaxSize.
            component.desc_txt.text = Singleton<Lang>.Ins.Get("黑名单人数：{0}/{1}", blackLists.Count, ManagedSingleton<FriendData>.Ins.BlackListMaxSize);
            list_scroll.LocateTop();
            list_scroll.SetDataList(blackLists);
        }

        private void BindToogle()
        {
            type_toggle_group = component.type_group.GetComponent<SliderToggleGroupEX>();
            type_toggle_group.onChildSwitch = OnToggleGroupSwitchType;
        }

        /// <summary>
        /// Ignores the off event and a re-selection of the current tab. A real switch records the
        /// tab, requests fresh data, and redraws right away from the data FriendData already holds.
        /// </summary>
        private void OnToggleGroupSwitchType(int index, bool isOn, object data)
        {
            if (selectedType == index || !isOn)
            {
                return;
            }
            if (isOn)
            {
                selectedType = index;
                BaseRequester<FriendRequester>.Ins.Get();
                Refresh();
            }
        }

        private void BindBtn()
        {
            component.rule_btn.OnClickEvent = OnBtnRule;
            component.set_btn.OnClickEvent = OnBtnSet;
            component.friend_request_btn.OnClickEvent = OnBtnFriendRequest;
            component.friend_add_btn.OnClickEvent = OnBtnFriendAdd;
            component.close_btn.OnClickEvent = Close;
        }

        private void OnBtnRule()
        {
            TipsUtils.OpenCommonRulePop(66);
        }

        private void OnBtnSet()
        {
            // The setting window opens in the AfficheUI root; the request and add-friend windows
            // open in the UI root.
            Singleton<WindowManager>.Ins.Open<FriendSettingWindow>(UIRootType.AfficheUI);
        }

        private void OnBtnFriendRequest()
        {
            Singleton<WindowManager>.Ins.Open<FriendRequestWindow>(UIRootType.UI);
        }

        private void OnBtnFriendAdd()
        {
            Singleton<WindowManager>.Ins.Open<FriendAddWindow>(UIRootType.UI);
        }

        private void OnFriendGet()
        {
            Refresh();
        }

        private void OnFriendAdd()
        {
            Refresh();
        }

        private void OnFriendRemove()
        {
            Refresh();
        }

        private void OnBlackListAdd()
        {
            Refresh();
        }

        private void OnBlackListRemove()
        {
            Refresh();
        }

        /// <summary>
        /// Finds the player's position in FriendData's friend list and redraws only the cell at
        /// that index, not the whole list.
        /// </summary>
        private void OnFriendOnline(object data)
        {
            FriendInfo info = data as FriendInfo;
            int index = ManagedSingleton<FriendData>.Ins.GetFriendIndex(info);
            list_scroll.RefreshItem(list_scroll.GetCellItemDelegate(index));
        }

        /// <summary>
        /// Same lookup and single-cell redraw as OnFriendOnline, for a player going offline.
        /// </summary>
        private void OnFriendOffline(object data)
        {
            FriendInfo info = data as FriendInfo;
            int index = ManagedSingleton<FriendData>.Ins.GetFriendIndex(info);
            list_scroll.RefreshItem(list_scroll.GetCellItemDelegate(index));
        }
    }
}
