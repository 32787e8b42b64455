/*
 * Drives one row of the add-friend list. On top of the shared head, name, stage and title display
 * from FriendItem, it adds a button that sends a friend request after a chain of checks against
 * FriendData. A request that passes the checks is recorded in FriendData, sent through
 * FriendRequester, and slides the button away with a tween that is kept alive for reuse. Scroll
 * cells are recycled, so Refresh snaps any running slide to its end and puts the button back at
 * the position captured in OnInit. OnClean kills the tween.
 */
using AOT;
using DG.Tweening;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FriendAddItem : FriendItem
    {
        private S3Button add_btn;
        private Text add_txt;
        /// <summary>
        /// Read in OnInit, after FindComponent has run. Every refresh and every replay of the slide
        /// starts from this position.
        /// </summary>
        private Vector3 initAddBtnPos;
        /// <summary>
        /// Created on the first successful add with auto-kill turned off, so it survives completion
        /// and can be restarted. It is null until then and again after OnClean.
        /// </summary>
        private Tweener addBtnTweener;

        public FriendAddItem(FriendAddWindow window) : base(window)
        {
            this.window = window;
        }

        protected override void OnInit()
        {
            base.OnInit();
            // FriendItem.Initialize calls FindComponent before OnInit, so add_btn is already found
            // here. The captured value is the rest position that the button returns to.
            initAddBtnPos = add_btn.transform.localPosition;
            add_txt.text = Singleton<Lang>.Ins.Get("添加");
        }

        protected override void OnClean()
        {
            if (addBtnTweener != null)
            {
                // The tween was built with auto-kill off, so it has to be killed here. Clearing
                // the reference means the next add builds a fresh tween.
                addBtnTweener.Kill();
                addBtnTweener = null;
            }
            base.OnClean();
        }

        protected override void Refresh()
        {
            base.Refresh();
            // Runs after the base has drawn the new info, so a row reused for another player does
            // not keep the button slid away by an earlier request.
            CompleteTweener();
        }

        protected override void FindComponent(Transform trans)
        {
            base.FindComponent(trans);
            add_btn = trans.Find("add_btn").GetComponent<S3Button>();
            add_txt = add_btn.transform.Find("add_txt").GetComponent<Text>();
        }

        private void CompleteTweener()
        {
            DoTweenUtil.Complete(addBtnTweener);
            // Completing jumps the slide to its end, and this line then overwrites the position.
            // The net effect is an instant reset to rest.
            add_btn.transform.localPosition = initAddBtnPos;
        }

        protected override void BindBtn()
        {
            base.BindBtn();
            add_btn.OnClickEvent = OnBtnAdd;
        }

        protected override void OnBtnHeadIcon()
        {
            PopRoleInfoWindow.Data message = new PopRoleInfoWindow.Data { heroId = info.heroId, frameId = info.frameId, headId = info.headId, level = info.level, name = info.name, guildName = info.guildName, vip = info.vip, mainDungeonLayer = info.mainDungeonLayer, mainDungeonWave = info.mainDungeonWave, awaken = info.awaken, wearTitle = info.WearTitle };
            // These action codes are passed to PopRoleInfoWindow unchanged. This row sends 2 where
            // a non-blacklisted row in FriendNormalItem sends 3.
            message.operates = new List<int>() { 0, 1, 2, 4, 6 };
            Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, message);
        }

        private void OnBtnAdd()
        {
            // The checks run in a fixed order: full list, blacklist, already a friend, then
            // pending request. The first one that matches shows its tip and returns, so only one
            // tip is ever shown. For InBlackList and InFriend, any result other than -1 counts as
            // a match.
            if (ManagedSingleton<FriendData>.Ins.FriendFulled)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("您的好友数量已达上限"));
                return;
            }
            if (ManagedSingleton<FriendData>.Ins.InBlackList(info.heroId) != -1)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("对方在您的黑名单中，请先移除"));
                return;
            }
            if (ManagedSingleton<FriendData>.Ins.InFriend(info.heroId) != -1)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("对方已是您的好友"));
                return;
            }
            // For a pending invite, the request is sent again, and its local record restarted, only
            // once the previous one has timed out.
            if (ManagedSingleton<FriendData>.Ins.InMyFriendRequest(info.heroId, out bool isOvertime))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("请等待对方回应"));
                if (isOvertime)
                {
                    ManagedSingleton<FriendData>.Ins.UpdateMyFriendRequest(info.heroId);
                    BaseRequester<FriendRequester>.Ins.Add(info.heroId);
                }
                return;
            }
            // Reached only when no check matched. The tip, the local record and the server request
            // come before the slide starts.
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已向 {0} 发出好友邀请", info.name));
            ManagedSingleton<FriendData>.Ins.UpdateMyFriendRequest(info.heroId);
            BaseRequester<FriendRequester>.Ins.Add(info.heroId);
            if (addBtnTweener == null)
            {
                // Slides to local x 600 over 0.3 seconds. SetAutoKill(false) keeps the tween alive
                // so later clicks can restart it.
                addBtnTweener = add_btn.transform.DOLocalMoveX(600, 0.3f).SetAutoKill(false);
            }
            else
            {
                // Puts the button back at rest before Restart replays the same slide.
                CompleteTweener();
                addBtnTweener.Restart();
            }
        }
    }
}
