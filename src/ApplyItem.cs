/*
 * Shows one pending club application as a row with the applicant's name, avatar and level, plus
 * buttons to accept or ignore it. SetData fills the row from the local player's own profile or
 * from cached play info. When the cache has no entry, the GetClubPlayInfoEvent subscription made
 * in Awake fills in the name and avatar once that info arrives. Accepting or ignoring passes the
 * decision to ClubService and destroys the row.
 */
using asap.core;
using CodeStage.AntiCheat.ObscuredTypes;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using game;

/// <summary>
/// 申请列表Item
/// </summary>
class ApplyItem : MonoBehaviour
{
    private TMP_Text text_name;
    private Head head;
    private TMP_Text text_count;

    private Button btn_accept;
    private Button btn_ignore;

    private string playFabId;
    private SocialInfoItemData data;

    private System.IDisposable disposable;

    private void Awake()
    {
        // The filter reads playFabId each time an event arrives, so it matches whatever id SetData
        // set last; before SetData runs, playFabId is null.
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
           .Where(x => x.id == playFabId)
           .Subscribe(SetAvatar);
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        head = transform.Find("btn_head").GetComponent<Head>();
        text_count = transform.Find("icon_rank/text_num").GetComponent<TMP_Text>();
        btn_accept = transform.Find("btn_accept").GetComponent<Button>();
        btn_ignore = transform.Find("btn_ignore").GetComponent<Button>();
    }

    private void Start()
    {
        btn_accept.onClick.AddListener(OnAccept);
        btn_ignore.onClick.AddListener(OnIgnore);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void SetData(SocialInfoItemData data)
    {
        this.data = data;
        playFabId = data.playFabId;
        var userService = GContext.container.Resolve<IUserService>();
        // For the local player, the name and avatar come from the user service and the level from
        // PlayerData rather than from the item data.
        if (data.playFabId == userService.UserId)
        {
            text_name.text = userService.DisplayName;
            head.SetData(userService.AvatarUrl);
            text_count.text = GContext.container.Resolve<PlayerData>().lv.ToString();
        }
        else
        {
            text_count.text = data.lv.ToString();
            var playInfo = userService.GetPlayInfo(playFabId);
            // With no cached play info, name and avatar stay blank until SetAvatar receives the
            // event for this id.
            if (playInfo != null)
            {
                text_name.text = playInfo.name;
                head.SetData(playInfo.avatarUrl);
            }

            // A level of 1 or less starts a remote lookup through SetLv.
            if (data.lv <= 1)
            {
                SetLv(data, userService);
            }
        }
    }

    /// <summary>
    /// Writes the fetched level into the passed data object, but updates the label only when the
    /// returned id still equals playFabId, so a reply for a different id does not change the label.
    /// </summary>
    async void SetLv(SocialInfoItemData curData, IUserService userService)
    {
        (string id, int lv) = await userService.GetPlayLv(playFabId);
        curData.lv = lv;
        if (id == playFabId)
        {
            text_count.text = lv.ToString();
        }
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            text_name.text = getClubPlayInfoEvent.name;
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

    private void OnDestroy()
    {
        // Ends the event subscription so a destroyed row no longer receives events.
        disposable?.Dispose();
        disposable = null;
    }

    private void OnAccept()
    {
        GContext.container.Resolve<ClubService>().HandleApply(true, playFabId);
        // The row removes itself right after the call; nothing from HandleApply is awaited.
        Destroy(this.gameObject);
    }

    private void OnIgnore()
    {
        GContext.container.Resolve<ClubService>().HandleApply(false, playFabId);
        Destroy(this.gameObject);
    }
}
