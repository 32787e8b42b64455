/*
 * Shows one incoming friend request in the request window and lets the player refuse it, accept
 * it, or open the sender's profile popup. FindComponent looks up the two extra buttons under the
 * base item's transform, and BindBtn then wires them, so FindComponent has to run before BindBtn.
 * Both answers follow the same sequence: remove the request from FriendData, send the reply to the
 * server, then remove the row from the window at the index FriendData returned.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FriendRequestItem : FriendItem
    {
        S3Button refuse_btn;
        S3Button agree_btn;
        public FriendRequestItem(FriendRequestWindow window) : base(window)
        {
            this.window = window;
        }

        protected override void FindComponent(Transform trans)
        {
            base.FindComponent(trans);
            refuse_btn = trans.Find("refuse_btn").GetComponent<S3Button>();
            agree_btn = trans.Find("agree_btn").GetComponent<S3Button>();
        }

        protected override void BindBtn()
        {
            base.BindBtn();
            refuse_btn.OnClickEvent = OnBtnRefuse;
            agree_btn.OnClickEvent = OnBtnAgree;
        }
        /// <summary>
        /// 点击头像弹窗
        /// </summary>
        protected override void OnBtnHeadIcon()
        {
            // Copies the request sender's profile fields into the popup's data so the popup can
            // render without another lookup.
            var data = new PopRoleInfoWindow.Data
            {
                heroId = info.heroId,
                frameId = info.frameId,
                headId = info.headId,
                level = info.level,
                name = info.name,
                guildName = info.guildName,
                vip = info.vip,
                mainDungeonLayer = info.mainDungeonLayer,
                mainDungeonWave = info.mainDungeonWave,
                awaken = info.awaken,
                wearTitle = info.WearTitle,
            };
            data.operates = new System.Collections.Generic.List<int> { 0, 1, 4, 6};
            Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }

        private void OnBtnRefuse()
        {
            // The index returned here is the one the window removes, so the local list and the
            // displayed rows stay aligned only if they share the same ordering.
            var index = ManagedSingleton<FriendData>.Ins.RemoveFriendReq(info);
            BaseRequester<FriendRequester>.Ins.AddReply(info.heroId, false);
            (window as FriendRequestWindow).RemoveItem(index);
        }

        private void OnBtnAgree()
        {
            // When the friend list is full, the method returns before anything is removed or sent,
            // so the request stays pending and can be answered later.
            if (ManagedSingleton<FriendData>.Ins.FriendFulled)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("您的好友数量已达上限"));
                return;
            }
            var index = ManagedSingleton<FriendData>.Ins.RemoveFriendReq(info);
            BaseRequester<FriendRequester>.Ins.AddReply(info.heroId, true);
            (window as FriendRequestWindow).RemoveItem(index);
        }
    }
}
