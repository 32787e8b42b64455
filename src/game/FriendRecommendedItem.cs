/*
 * Item for a recommended player, showing name, avatar and level with invite and skip buttons.
 * SetData fills the view and chooses between a live invite button and a gray one. The gray button
 * is used when the player is the current user or already a friend. Skip and invite disable the
 * buttons, lock the scroll view and start the base scaling animation. Its callback asks the panel
 * to remove the item or send the invite, then re-enables the buttons.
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
     * 社交俱乐部推荐列表Item
     */
    public class FriendRecommendedItem : FriendAddItem
    {
        private TMP_Text text_name;
        private Head btn_head;
        private TMP_Text text_num;

        /// <summary>
        /// Each invite button has a root object, which is what SetData toggles, and an inner Button
        /// that receives clicks.
        /// </summary>
        private GameObject btn_invite_root;
        private Button btn_invite;
        private GameObject btn_invite_icon_loading;
        private GameObject btn_invite_p_text;

        /// <summary>
        /// The gray invite button only shows a toast. DisableBtn and EnableBtn do not touch it, so
        /// it stays clickable during animations.
        /// </summary>
        private GameObject btn_invite_gray_root;
        private Button btn_invite_gray;

        private Button btn_skip;

        private bool m_IsSkipping = false;
        private bool m_IsInviting = false;
        /// <summary>
        /// Guards InitUI so child lookups and listener registration run once per instance.
        /// </summary>
        private bool m_IsInit = false;

        /**
         * 设置数据
         */
        public override void SetData(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> callback)
        {
            // m_Panel is stored before the null check, so it changes even when the data is
            // rejected.
            m_Panel = panel; 
            if (data == null || data.FriendInfo == null)
            {
                return;
            }
            BFriendInfo friendInfo = data.FriendInfo;
            base.SetData(panel, data, callback);
            InitUI();
            ResumeScale();
            EnableBtn();
            if (string.IsNullOrEmpty(friendInfo.DisplayName))
            {
                // The default name is written back into FriendInfo, so later readers of the same
                // data see it too.
                friendInfo.DisplayName = GContext.container.Resolve<IUserService>().GetDefaultName(friendInfo.PlayFabId);
            }
            text_name.text = friendInfo.DisplayName;
            btn_head.SetData(friendInfo.AvatarUrl);
            text_num.text = friendInfo.Level.ToString() ?? "";
            // An Extra value of exactly 1 hides the skip button. Any other value, such as 0 or 2,
            // shows it.
            if (data.Extra == 1)
            {
                btn_skip.gameObject.SetActive(false);
            }
            else
            {
                btn_skip.gameObject.SetActive(true);
            }
            // For example, if the item is the current user's own id, or FriendService reports the
            // player as a friend, only the gray root is shown. Otherwise only the live invite root
            // is shown.
            if (GContext.container.Resolve<IUserService>().UserId.Equals(friendInfo.PlayFabId) || GContext.container.Resolve<FriendService>().IsFriend(friendInfo.PlayFabId))
            {
                btn_invite_root.SetActive(false);
                btn_invite_gray_root.SetActive(true);
            }
            else
            { 
                btn_invite_root.SetActive(true);
                btn_invite_gray_root.SetActive(false);
            }
            m_IsSkipping = false;
            m_IsInviting = false;
        }

        /// <summary>
        /// Shows a toast only. The visible state of the item is unchanged.
        /// </summary>
        private void OnBtnInviteGrayClickListener()
        {
            if (m_Data == null)
            {
                return;
            }
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_94")/*已经发送过邀请*/);
        }
        /**
         * 跳过推荐
         */
        private void OnBtnSkipClick()
        {
            // The item asks the panel to drop its data only after the animation callback runs, not
            // at click time.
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
                    m_Panel.RemoveRecommendedData(m_Data);
                }
                EnableBtn();
            }));
        }

        /// <summary>
        /// Unlike skip, this forwards the data to the panel's recommended invite operation.
        /// </summary>
        private void OnBtnInviteClick()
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
                    m_Panel.StartRecommendedInvite(m_Data);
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
            // Captured on first init, before any scaling animation, for the base ResumeScale to
            // restore.
            originalScale = rt.localScale;
            text_name = transform.Find("text_name").GetComponent<TMP_Text>();
            btn_head = transform.Find("btn_head").GetComponent<Head>();
            text_num = transform.Find("icon_rank/icon/text_num").GetComponent<TMP_Text>();
            btn_invite_root = transform.Find("btn_invite").gameObject;
            btn_invite = transform.Find("btn_invite/btn_green_c").GetComponent<Button>();
            btn_invite_icon_loading = transform.Find("btn_invite/btn_green_c/Ani_Container/icon_loading").gameObject;
            btn_invite_p_text = transform.Find("btn_invite/btn_green_c/Ani_Container/p_text").gameObject;
            btn_invite.onClick.AddListener(OnBtnInviteClick);
            btn_invite_gray_root = transform.Find("btn_invite_gray").gameObject;
            btn_invite_gray = transform.Find("btn_invite_gray/btn_green_c").GetComponent<Button>();
            btn_invite_gray.onClick.AddListener(OnBtnInviteGrayClickListener);
            // Hidden at init. SetData then shows exactly one of the two invite roots.
            btn_invite_gray_root.SetActive(false);
            btn_skip = transform.Find("btn_skip/btn_green_c").GetComponent<Button>();
            btn_skip.onClick.AddListener(OnBtnSkipClick);
            m_IsInit = true;
        }

        /// <summary>
        /// Only the live invite and skip buttons are disabled, so a double click cannot start a
        /// second animation on them.
        /// </summary>
        private void DisableBtn()
        {
            if (btn_invite != null)
            {
                btn_invite.enabled = false;
            }
            if (btn_skip != null)
            {
                btn_skip.enabled = false;
            }
        }

        private void EnableBtn()
        {
            if (btn_invite != null)
            {
                btn_invite.enabled = true;
            }
            if (btn_skip != null)
            {
                btn_skip.enabled = true;
            }
        }
    }
}
