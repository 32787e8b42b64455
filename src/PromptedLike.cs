/*
 * Shows one club feed entry saying a player reached a map, with a like button and a like count.
 * Init must be called with a cursor id, a message of the form "<playerId>_<mapIndex>" and the club
 * service. It takes the player name from the local user or cached play info. Otherwise the name
 * comes later from a matching GetClubPlayInfoEvent. SetLike then loads the like state and count
 * asynchronously.
 */
using System;
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class PromptedLike : MonoBehaviour
{
    public TMP_Text text_prompted;
    public Button btn_like;
    public GameObject icon;
    public GameObject icon_done;
    public TMP_Text text_num;

    private IUserService userService;
    private string playFabId;
    private IDisposable disposable;
    private string multilingual, mapName;
    private bool isEnable = true;
    private ClubService clubService;
    private long cursorId;
    private int num;
    private void Awake()
    {
        userService = GContext.container.Resolve<IUserService>();
        // The filter reads playFabId when each event arrives, so events that come before Init are
        // ignored.
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => x.id == playFabId).Subscribe(SetAvatar);
    }

    private void Start()
    {
        icon.SetActive(true);
        icon_done.SetActive(false);
        btn_like.onClick.AddListener(() =>
        {
            // The button is disabled and the count is raised locally before SendLike, without
            // waiting for any reply.
            SetBtnState(true);
            num++;
            text_num.text = num.ToString();
            clubService.SendLike(cursorId);
        });
    }

    private void SetBtnState(bool like)
    {
        btn_like.enabled = !like;
        icon.SetActive(!like);
        icon_done.SetActive(like);
    }

    public void Init(long cursorId, string message, ClubService clubService)
    {
        // The button stays disabled until the asynchronous SetLike result re-enables it through
        // SetBtnState.
        btn_like.enabled = false;
        this.cursorId = cursorId;
        var str = message.Split('_');
        playFabId = str[0];
        // The map index is zero-based, and the text shows it one higher: the message "id_2" reads
        // "3.<map name>".
        var mapIndex = int.Parse(str[1]);
        var mapData = GContext.container.Resolve<Tables>().TbMapData.DataList[mapIndex];
        mapName = $"{mapIndex + 1}.{GameCore.LocalizationMgr.GetText(mapData.Name_l10n_key)}";
        multilingual = LocalizationMgr.GetText("UI_FishingSocialPanel_25");
        if (playFabId == userService.UserId)
        {
            text_prompted.text = string.Format(multilingual, userService.DisplayName, mapName);
        }
        else
        {
            PlayInfo playInfo = userService.GetPlayInfo(playFabId);
            // With no cached play info the text is left as is, until SetAvatar receives the
            // player's event.
            if (playInfo != null)
            {
                text_prompted.text = string.Format(multilingual, playInfo.name, mapName);
            }
        }
        this.clubService = clubService;
        SetLike();
    }

    private async void SetLike()
    {
        var (like, allDrop) = await clubService.GetLikeCount(cursorId);
        // This stops UI writes when the object was destroyed during the await.
        if (!isEnable)
            return;
        num = allDrop;
        text_num.text = allDrop.ToString();
        SetBtnState(like);
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            text_prompted.text = string.Format(multilingual, getClubPlayInfoEvent.name, mapName);
        }
    }

    private void OnDestroy()
    {
        isEnable = false;
        disposable?.Dispose();
        disposable = null;
    }
}
