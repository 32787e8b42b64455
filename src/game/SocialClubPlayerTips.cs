/*
 * Popup anchored near a given transform that shows a player's name and level and, for other
 * players, whether a friend request can be sent. Start wires the buttons and hides the panel.
 * SetData positions and fills it, then shows it directly for the current user or an existing
 * friend. For other players, the panel becomes active only once an async pending-request check
 * returns a parsed reply. Every button action ends by destroying the popup through UIManager.
 */
using asap.core;
using GameCore;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace game
{
    public class SocialClubPlayerTips : BasePanel
    {
        /// <summary>
        /// Set by SetData and read by the async request check and the add button.
        /// </summary>
        private BFriendInfo m_FriendInfo;
         
        public Button ButtonClose;

        public RectTransform tips_root;

        public TMP_Text text_name;

        public TMP_Text grade_text_num;

        public GameObject icon_skyscraper;

        public TMP_Text skyscraper_text_num;

        public GameObject btn_add_root;
        public Button btn_add;

        public GameObject btn_add_gray_root;
        public Button btn_add_gray;
         
        /**
         * 设置数据
         */
        public void SetData(Transform dockTransform, Vector2 offset, BFriendInfo friendInfo)
        {
            // A null anchor or player leaves the popup in its current state.
            if (dockTransform == null || friendInfo == null)
            {
                return;
            }
            m_FriendInfo = friendInfo;
            // The offset is added in world space to the anchor's position, with z kept from the
            // anchor.
            tips_root.position = dockTransform.position + new Vector3(offset.x, offset.y, 0);
            if (text_name != null)
            {
                // Unlike the list items, the default name is only shown here and is not written
                // back into the player data.
                if (string.IsNullOrEmpty(m_FriendInfo.DisplayName))
                {
                    text_name.text = GContext.container.Resolve<IUserService>().GetDefaultName(m_FriendInfo.PlayFabId);
                }
                else
                {
                    text_name.text = m_FriendInfo.DisplayName;
                }
            }
            IUserService userService = GContext.container.Resolve<IUserService>();
            // The self branch hides both add buttons and the skyscraper icon, and takes the level
            // from local PlayerData rather than a server lookup.
            if (userService != null && userService.UserId.Equals(m_FriendInfo.PlayFabId))
            {
                // 自己
                btn_add_root.SetActive(false);
                btn_add_gray_root.SetActive(false);
                icon_skyscraper.SetActive(false);
                if (grade_text_num != null)
                {
                    grade_text_num.text = GContext.container.Resolve<PlayerData>().lv.ToString() ?? "";
                }
                gameObject.SetActive(true);
            }
            else
            {
                // 他人
                btn_add_root.SetActive(false);
                // Both add buttons start hidden. Only the pending-request check can reveal one.
                btn_add_gray_root.SetActive(false);
                // A friend is shown immediately without either add button. A non-friend is shown
                // only after the async check returns.
                if (GContext.container.Resolve<FriendService>().IsFriend(m_FriendInfo.PlayFabId))
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    IsFriendWaitingForAccept();
                }
                // Called for every other player, friend or not. The level text fills in when the
                // lookup returns.
                SetLv(m_FriendInfo.PlayFabId);
            }
            tips_root.gameObject.SetActive(true);
        }

        /**
         * 加好友按钮判断
         */
        private async void IsFriendWaitingForAccept()
        {
            // Returns before any network call when no target id is known, leaving the popup as
            // SetData left it.
            if (m_FriendInfo == null || string.IsNullOrEmpty(m_FriendInfo.PlayFabId))
            {
                return;
            }
            try 
            {
                string response = await GContext.container.Resolve<FriendService>().IsFriendWaitingForAccept(GContext.container.Resolve<IUserService>().UserId, m_FriendInfo.PlayFabId);
                if (string.IsNullOrEmpty(response))
                {
                    // An empty reply or one that parses to null returns without activating the
                    // popup.
                    return;
                }
                IsFriendWaitingForAcceptResp isFriendWaitingForAcceptResp = JsonConvert.DeserializeObject<IsFriendWaitingForAcceptResp>(response);
                if (isFriendWaitingForAcceptResp == null)
                {
                    return;
                }
                gameObject.SetActive(true);
                // A positive code means a request is already pending, so the gray button shows.
                // For example, Code 1 shows gray, while 0 or -1 shows the live add button.
                if (isFriendWaitingForAcceptResp.Code > 0)
                {
                    btn_add_root.SetActive(false);
                    btn_add_gray_root.SetActive(true);
                }
                else
                {
                    btn_add_root.SetActive(true);
                    btn_add_gray_root.SetActive(false);
                }
            }
            catch (Exception e)
            {
                string errorInfo = "[SocialClubPlayerTips] IsFriendWaitingForAccept encountered a fatal problem.";
                Debug.LogError(errorInfo + "-" + e.Message + " \r\n " + e.StackTrace);

                // On failure both add buttons are hidden, and this method does not activate the
                // popup.
                btn_add_root.SetActive(false);
                btn_add_gray_root.SetActive(false);
            }
        }
         
        /**
         * 获取等级
         */
        async public void SetLv(string playFabId)
        {
            // The skyscraper icon is hidden before the await. Only the second value of the
            // returned tuple is used.
            icon_skyscraper.SetActive(false);
             
            (_, int level) = await GContext.container.Resolve<IUserService>().GetPlayLv(playFabId);
            if (grade_text_num != null)
            {
                grade_text_num.text = level.ToString() ?? "";
            }
        }

        protected override void Start()
        {
            base.Start();
            if (ButtonClose != null)
            {
                // Removing all listeners first leaves exactly one handler per button, even if
                // listeners were already attached.
                ButtonClose.onClick.RemoveAllListeners();
                ButtonClose.onClick.AddListener(OnBtnCloseClickListener);
            }
            if (btn_add != null)
            {
                btn_add.onClick.RemoveAllListeners();
                btn_add.onClick.AddListener(OnBtnAddClickListener); 
            }
            if (btn_add_gray != null)
            {
                btn_add_gray.onClick.RemoveAllListeners();
                btn_add_gray.onClick.AddListener(OnBtnAddGrayClickListener);
            }
            // Both the tips root and the panel start hidden. SetData shows them.
            tips_root.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }

        /**
         * 已发送好友请求
         */
        private void OnBtnAddGrayClickListener()
        {
            // The toast is shown and then the popup is destroyed, without any server call.
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_98")/*已经发送过邀请*/);
            UIManager.Instance.DestroyUI(UITypes.SocialClubPlayerTips);
        }

        /**
         * 加好友
         */
        private void OnBtnAddClickListener()
        {
            if (m_FriendInfo == null)
            {
                return;
            }
            // The gray button is shown before the invite is sent. The StartInvite call is not
            // awaited, so the popup is destroyed without waiting for the result.
            btn_add_root.SetActive(false);
            btn_add_gray_root.SetActive(true);
            GContext.container.Resolve<FriendService>().StartInvite(m_FriendInfo.PlayFabId); 
            UIManager.Instance.DestroyUI(UITypes.SocialClubPlayerTips);
        }
         
        private void OnBtnCloseClickListener()
        { 
            // Closing destroys the popup through UIManager rather than just hiding it.
            UIManager.Instance.DestroyUI(UITypes.SocialClubPlayerTips);
        } 
    }
}
