/*
 * One opponent row in a list. SetData stores the data, shows the info line only when it is
 * non-empty, and fills the name and avatar from the user service's play info. Awake subscribes to
 * GetClubPlayInfoEvent filtered by the current id, so a later fetch updates the same row.
 * OnDestroy disposes that subscription. The challenge button invokes the action callback with the
 * data and false.
 */
using System;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using game;
using UniRx;

public class OpponentItem : MonoBehaviour
{
    private Head head;
    private TMP_Text text_name;
    private TMP_Text text_info;
    private Button btn_challenge;

    private OpponentItemData opponentItemData;

    public Action<OpponentItemData, bool> action;

    private string playFabId;

    private IDisposable disposable;
    
    void Awake()
    {
        // The filter reads playFabId when each event arrives, so it matches whatever id SetData
        // set last.
        disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
            .Where(x => x.id == playFabId).Subscribe(SetAvatar);
        
        head = transform.Find("btn_head").GetComponent<Head>();
        text_name = transform.Find("info/text_name").GetComponent<TMP_Text>();
        text_info = transform.Find("info/text_info").GetComponent<TMP_Text>();
        btn_challenge = transform.Find("btn_common_green_c/btn_green_c").GetComponent<Button>();
    }

    public void SetGray()
    {
        // Only hides the challenge button; the rest of the row is unchanged.
        btn_challenge.gameObject.SetActive(false);
    }

    void Start()
    {
        btn_challenge.onClick.AddListener(() =>
        {
            action?.Invoke(opponentItemData, false);
        });
    }

    public void SetData(OpponentItemData opponentItemData)
    {
        this.opponentItemData = opponentItemData;
        playFabId = opponentItemData.playFabID;
        text_info.text = opponentItemData.info;
        text_info.gameObject.SetActive(!String.IsNullOrEmpty(opponentItemData.info));
        var clubPlayInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        SetAvatar(clubPlayInfo);
    }

    public void SetTextInfo(string text)
    {
        text_info.text = text;
    }

    public void SetAvatar(PlayInfo clubPlayInfo)
    {
        // A null result leaves name and avatar as they are, and the event subscription can fill
        // them in later.
        if (clubPlayInfo == null) return;
        
        text_name.text = clubPlayInfo.name;
        head.SetData(clubPlayInfo.avatarUrl);
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if(getClubPlayInfoEvent.id!=playFabId) return;
        
        text_name.text = getClubPlayInfoEvent.name;
        head.SetData(getClubPlayInfoEvent.avatarUrl);
    }

    void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
