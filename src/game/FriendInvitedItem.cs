/*
 * Item for a received friend invite, showing the inviter's name, avatar and level with accept and
 * ignore buttons. SetData fills the fields from FriendAddItemData, looking up child controls once
 * on first use. A click disables both buttons and locks the scroll view. It then hands a callback
 * to the base scaling animation, which forwards the data to the panel's accept or ignore operation
 * and re-enables the buttons.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game
{
    /**
     * 社交俱乐部邀请列表Item
     */
    public class FriendInvitedItem : FriendAddItem
    {
        /// <summary>
        /// Child controls found by path in InitUI. They stay null until the first successful
        /// SetData.
        /// </summary>
        private TMP_Text text_name;
        private Head btn_head;
        private TMP_Text text_num;
        private Button btn_accept;
        private Button btn_ignore;

        private bool m_IsAccepting = false;
        private bool m_IsIgnoring = false;

        /// <summary>
        /// Guards InitUI so lookups and click listeners happen once per instance, even when SetData
        /// runs again for new data.
        /// </summary>
        private bool m_IsInit = false;

        public override void SetData(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> callback)
        {
            m_Panel = panel; 
            // m_Panel is stored even on this early return, but the base data and the view are left
            // unchanged.
            if (data == null || data.FriendInfo == null)
            {
                return;
            }
            BFriendInfo friendInfo = data.FriendInfo;
            base.SetData(panel, data, callback);
            InitUI();
            ResumeScale();
            EnableBtn();
            // A missing display name is replaced with the user service's default name and written
            // back into the shared FriendInfo.
            if (string.IsNullOrEmpty(friendInfo.DisplayName))
            {
                friendInfo.DisplayName = GContext.container.Resolve<IUserService>().GetDefaultName(friendInfo.PlayFabId);
            }
            text_name.text = friendInfo.DisplayName;
            btn_head.SetData(friendInfo.AvatarUrl);
            text_num.text = friendInfo.Level.ToString() ?? "";
            m_IsAccepting = false;
            m_IsIgnoring = false;
        }

        /// <summary>
        /// The panel call and button re-enable happen only inside the animation callback, so the
        /// buttons stay disabled until that callback runs.
        /// </summary>
        private void OnBtnAcceptClick()
        {
            if (m_Data == null)
            {
                return;
            }
            DisableBtn();
            // -1 is passed to the base LockScrollView in both click handlers.
            LockScrollView(-1);
            StartScalingAnimation(new TweenCallback(() =>
            {
                if (m_Panel != null)
                {
                    m_Panel.StartInvitedAccept(m_Data);
                }
                EnableBtn();
            }));
        }
         
        /// <summary>
        /// Same sequence as accept, but the callback forwards the data to the panel's ignore
        /// operation.
        /// </summary>
        private void OnBtnIgnoreClick()
        {
            if (m_Data == null)
            {
                return;
            }
            DisableBtn();
            LockScrollView(-1);
            StartScalingAnimation(new TweenCallback(() =>
            {
                if (m_Panel != null)
                {
                    m_Panel.StartInvitedIgnore(m_Data);
                }
                EnableBtn();
            }));
        }

        private void InitUI()
        {
            if (m_IsInit)
            {
                return;
            }
            RectTransform rt = transform.GetComponent<RectTransform>();
            // The scale is recorded before any animation has run, for the base class to restore
            // through ResumeScale.
            originalScale = rt.localScale;
            text_name = transform.Find("text_name").GetComponent<TMP_Text>();
            btn_head = transform.Find("btn_head").GetComponent<Head>();
            text_num = transform.Find("icon_rank/icon/text_num").GetComponent<TMP_Text>();
            btn_accept = transform.Find("btn_accept/btn_green_c").GetComponent<Button>();
            btn_ignore = transform.Find("btn_ignore/btn_green_c").GetComponent<Button>();
            // Added only on the first call because of m_IsInit, so reused items do not stack
            // duplicate listeners.
            btn_accept.onClick.AddListener(OnBtnAcceptClick);
            btn_ignore.onClick.AddListener(OnBtnIgnoreClick);
            m_IsInit = true;
        }

        /// <summary>
        /// Disables the Button components rather than their GameObjects, so the buttons stay
        /// visible but ignore clicks. Null checks allow calls before InitUI.
        /// </summary>
        private void DisableBtn()
        {
            if (btn_accept != null)
            {
                btn_accept.enabled = false;
            }
            if (btn_ignore != null)
            {
                btn_ignore.enabled = false;
            }
        }

        private void EnableBtn()
        {
            if (btn_accept != null)
            {
                btn_accept.enabled = true;
            }
            if (btn_ignore != null)
            {
                btn_ignore.enabled = true;
            }
        }
    }
}
