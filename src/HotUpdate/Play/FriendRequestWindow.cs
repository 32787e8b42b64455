/*
 * Pop-up that lists incoming friend requests from FriendData and answers them in bulk.
 * FriendRequestComponent only finds the prefab's children by path. The window builds it in
 * OnInited before binding buttons and the list, and gives each list cell a FriendRequestItem that
 * holds this window. While registered, the window redraws the whole list when a request is added,
 * and re-sets the data at the removed index when one is removed. Ignore-all and agree-all send
 * replies through FriendRequester, then clear the local request list and redraw. Agree-all accepts
 * only as many requests as the friend list has room for and declines the rest.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Every field is found by path under the given transform. If a path does not resolve, Find
    /// returns null and the constructor throws on GetComponent.
    /// </summary>
    public class FriendRequestComponent
    {
        public UnityEngine.UI.Text title_txt;
        public UnityEngine.UI.Text ignore_txt;
        public UnityEngine.UI.Text agree_txt;
        public UnityEngine.UI.Text close_txt;
        public UnityEngine.GameObject popArea;
        public S3Button mask_btn;
        public S3Button ignore_btn;
        public S3Button agree_btn;
        public S3Button close_btn;
        public UnityEngine.GameObject list_scroll;

        public FriendRequestComponent(UnityEngine.Transform trans)
        {
            title_txt = trans.Find("popArea/title_txt").GetComponent<UnityEngine.UI.Text>();
            ignore_txt = trans.Find("popArea/ignore_btn/ignore_txt").GetComponent<UnityEngine.UI.Text>();
            agree_txt = trans.Find("popArea/agree_btn/agree_txt").GetComponent<UnityEngine.UI.Text>();
            // close_txt sits at the root, not under popArea, unlike the other texts.
            close_txt = trans.Find("close_txt").GetComponent<UnityEngine.UI.Text>();
            popArea = trans.Find("popArea").gameObject;
            mask_btn = trans.Find("mask_btn").GetComponent<S3Button>();
            ignore_btn = trans.Find("popArea/ignore_btn").GetComponent<S3Button>();
            agree_btn = trans.Find("popArea/agree_btn").GetComponent<S3Button>();
            close_btn = trans.Find("popArea/close_btn").GetComponent<S3Button>();
            list_scroll = trans.Find("popArea/list_scroll").gameObject;
        }
    }

    public class FriendRequestWindow : DoWindow
    {
        private FriendRequestComponent component = null;
        private LoopScrollCellList list_scroll;

        public FriendRequestWindow()
        {
            LoadViewPrefab("Friend/FriendRequest.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            // Reads component, so OnInited must have run first.
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<UnityEngine.RectTransform>());
        }

        /// <summary>
        /// Called with the index carried by the request-remove event. It re-reads the request list
        /// and passes it to OnlySetData with that index and top alignment, instead of the full
        /// SetDataList that Refresh uses.
        /// </summary>
        public void RemoveItem(int index)
        {
            List<FriendInfo> infos = ManagedSingleton<FriendData>.Ins.GetFriendReq();
            list_scroll.OnlySetData(infos, index, Alignment.Top);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // component must exist before BindBtn and the list lookup that follow read it.
            component = new FriendRequestComponent(Transform);
            BindBtn();
            list_scroll = component.list_scroll.GetComponent<LoopScrollCellList>();
            // Every cell the list creates gets its own FriendRequestItem bound to this window.
            list_scroll.SetItemLogicDelegate(() =>
            {
                return new FriendRequestItem(this);
            });
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("好友申请");
            component.ignore_txt.text = Singleton<Lang>.Ins.Get("全部忽略");
            component.agree_txt.text = Singleton<Lang>.Ins.Get("全部同意");
            component.close_txt.text = Singleton<Lang>.Ins.Get("点击任意位置关闭界面");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_FriendRequestAdd, OnFriendRequestAdd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Friend_FriendRequestRemove, OnFriendRequestRemove);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_FriendRequestAdd, OnFriendRequestAdd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Friend_FriendRequestRemove, OnFriendRequestRemove);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The mask is shown while the pop-up is open and hidden again in OnHide, and a click
            // on it closes the window.
            GameObjectUtil.SetActive(component.mask_btn, true);
            Refresh();
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask_btn, false);
            // The list is cleared on hide. OnShow fills it again from FriendData.
            list_scroll.Clear(true);
        }

        private void Refresh()
        {
            list_scroll.SetDataList(ManagedSingleton<FriendData>.Ins.GetFriendReq());
        }

        private void BindBtn()
        {
            component.mask_btn.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
            component.ignore_btn.OnClickEvent = OnBtnIgnore;
            component.agree_btn.OnClickEvent = OnBtnAgree;
        }

        private void OnBtnIgnore()
        {
            List<FriendInfo> infos = ManagedSingleton<FriendData>.Ins.GetFriendReq();
            // An empty request list sends nothing and leaves the view as it is.
            if (infos.Count <= 0)
            {
                return;
            }
            List<HeroId> heroIds = new List<HeroId>(infos.Count);
            foreach (var item in infos)
            {
                heroIds.Add(item.heroId);
            }
            // Every pending id is declined in one reply. The local list is then cleared and
            // redrawn straight away; no reply result is read here.
            BaseRequester<FriendRequester>.Ins.AddReply(heroIds, false);
            ManagedSingleton<FriendData>.Ins.ClearFriendReq();
            Refresh();
        }

        private void OnBtnAgree()
        {
            List<FriendInfo> infos = ManagedSingleton<FriendData>.Ins.GetFriendReq();
            if (infos.Count <= 0)
            {
                return;
            }
            // If the remaining room covers every request, all of them are accepted in one reply.
            if (ManagedSingleton<FriendData>.Ins.FriendRemainSize >= infos.Count)
            {
                List<HeroId> heroIds = new List<HeroId>(infos.Count);
                foreach (var item in infos)
                {
                    heroIds.Add(item.heroId);
                }
                BaseRequester<FriendRequester>.Ins.AddReply(heroIds, true);
            }
            else
            {
                // Otherwise the first FriendRemainSize requests, in list order, are accepted and
                // the rest declined, in two replies with the accept sent first. For example, 5
                // requests with room for 2 accept indexes 0 and 1 and decline 2, 3 and 4.
                List<HeroId> heroIds = new List<HeroId>(ManagedSingleton<FriendData>.Ins.FriendRemainSize);
                List<HeroId> otherIds;
                for (int i = 0; i < ManagedSingleton<FriendData>.Ins.FriendRemainSize; i++)
                {
                    heroIds.Add(infos[i].heroId);
                }
                otherIds = new List<HeroId>(infos.Count - ManagedSingleton<FriendData>.Ins.FriendRemainSize);
                for (int i = ManagedSingleton<FriendData>.Ins.FriendRemainSize; i < infos.Count; i++)
                {
                    otherIds.Add(infos[i].heroId);
                }
                BaseRequester<FriendRequester>.Ins.AddReply(heroIds, true);
                BaseRequester<FriendRequester>.Ins.AddReply(otherIds, false);
            }
            // Both branches clear the local requests, so the list is empty after any agree-all.
            ManagedSingleton<FriendData>.Ins.ClearFriendReq();
            Refresh();
        }

        private void OnFriendRequestAdd()
        {
            Refresh();
        }

        private void OnFriendRequestRemove(object data)
        {
            // The payload is unboxed as int, so any other payload type throws
            // InvalidCastException.
            RemoveItem((int)data);
        }
    }
}
