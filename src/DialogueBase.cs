/*
 * Base class for club chat message rows. It shows the sender's avatar, name and timestamp, and
 * opens a player tips popup when the head button is clicked. Subclasses set playFabId and then
 * call Init(DateTime, bool), after Awake has resolved userService. Name and avatar come from the
 * local profile or cached play info. The GetClubPlayInfoEvent subscription fills them in later
 * when the info arrives. displayName and avatarUrl keep the values last shown so the popup can
 * reuse them.
 */
using System;
using asap.core;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using game;

public class DialogueBase : MonoBehaviour
{
    protected IUserService userService;
    

    public Head head;
    public GameObject player_info;
    public TMP_Text text_name;
    public TMP_Text text_time;
    public Button btn_head;
    public Transform tips_dock_trans;
    /// <summary>
    /// Passed with tips_dock_trans to the tips popup to place it.
    /// </summary>
    public Vector2 tips_dock_offset = Vector2.zero;
    protected string playFabId, displayName, avatarUrl;

     
    IDisposable disposable;
    protected virtual void Awake()
    {
        userService = GContext.container.Resolve<IUserService>();
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
           .Where(x => x.id == playFabId)
           .Subscribe(SetAvatar);
    }

    /// <summary>
    /// When isSame is true, the head and player info are hidden and the event subscription is
    /// disposed, so the row never updates its name later; the timestamp is not written either.
    /// </summary>
    protected void Init(DateTime timeSpan,bool isSame)
    {
        if (isSame)
        {
            head.gameObject.SetActive(false);
            player_info.gameObject.SetActive(false);
            disposable?.Dispose();
            disposable = null;
            return;
        }

        text_time.text = timeSpan.ToString();

        if (playFabId == userService.UserId)
        {
            if (text_name != null)
                text_name.text = userService.DisplayName;
            head.SetData(userService.AvatarUrl);

            displayName = userService.DisplayName;
            avatarUrl = userService.AvatarUrl;
        }
        else
        {
            // A null id becomes an empty string before the lookup, and the event filter then
            // compares against that string.
            if (playFabId == null)
            {
                playFabId = "";
            }
            var playInfo = userService.GetPlayInfo(playFabId);
            if (playInfo != null)
            {
                if (text_name)
                    text_name.text = playInfo.name;
                head.SetData(playInfo.avatarUrl);

                displayName = playInfo.name;
                avatarUrl = playInfo.avatarUrl;
            }
        }

        if (btn_head != null)
        {
            // Clearing first keeps a repeated Init on the same row from stacking handlers and
            // opening several popups per click.
            btn_head.onClick.RemoveAllListeners();
            btn_head.onClick.AddListener(OnBtnHeadClickListener);
        }
    }
    
    /// <summary>
    /// Does nothing without a dock transform or without cached play info for the sender; otherwise
    /// opens the popup with the cached name and avatar.
    /// </summary>
    async void OnBtnHeadClickListener()
    {
        if (tips_dock_trans == null)
            return;
        var playInfo = userService.GetPlayInfo(playFabId);
        if (playInfo == null)
            return;
        var go = await UIManager.Instance.ShowUI(UITypes.SocialClubPlayerTips);
        // If the popup fails to open, the handler ends without a message.
        if (go == null)
            return;
        var friendInfo = new BFriendInfo()
        {
            PlayFabId = playFabId,
            DisplayName = displayName,
            AvatarUrl = avatarUrl,
            Level = -1,
        };
        go.GetComponent<SocialClubPlayerTips>().SetData(tips_dock_trans, tips_dock_offset, friendInfo);
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            if (text_name != null)
                text_name.text = getClubPlayInfoEvent.name;
            head.SetData(getClubPlayInfoEvent.avatarUrl);

            displayName = getClubPlayInfoEvent.name;
            avatarUrl = getClubPlayInfoEvent.avatarUrl;
        }
    }

    /// <summary>
    /// Disposes the subscription and clears the cached identity fields.
    /// </summary>
    protected virtual void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;

        playFabId = null;
        displayName = null;
        avatarUrl = null;
    }
}
