/*
 * Chat row for a photo donation request. The message holds a picture ID looked up in TbPicture,
 * and the row shows that picture's title plus a donate button, or the donor's name once someone
 * has donated. ClubService reports the state as a donor id string, and an empty string means
 * nobody has donated yet. Donating needs the local AlbumData progress for that picture to be above
 * 1. The donor's name is filled in from cached play info or from a GetClubPlayInfoEvent
 * subscription created when first needed.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using game;

public class DialogueHelp : DialogueBase
{
    private ClubService clubService;

    public Button btn_donate;
    public Button btn_donate_gray;
    public GameObject done;
    public TMP_Text text_donor;
    public TMP_Text text_photo_name;
    public TMP_Text text_help;

    private long cursorId;
    private int count;
    private int pictureID;
    private string curDonateId;
    /// <summary>
    /// This field is separate from the base class's private subscription: it tracks the donor
    /// (curDonateId), not the sender.
    /// </summary>
    private System.IDisposable disposable;

    protected override void Awake()
    {
        base.Awake();
        clubService = GContext.container.Resolve<ClubService>();
        btn_donate.onClick.AddListener(OnClickDonate);
    }

    private async void OnClickDonate()
    {
        // A player cannot donate to their own request.
        if (playFabId == userService.UserId)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_35"));
            return;
        }

        count = GContext.container.Resolve<AlbumData>().GetPictureProgress(pictureID);

        // A progress of 0 or 1 shows a toast and sends nothing.
        if (count <= 1)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_34"));
        }
        else
        {
            // Hidden before the await so the same photo cannot be sent twice.
            btn_donate.gameObject.SetActive(false);
            var ret = await clubService.SendDonatePhoto(playFabId, cursorId, pictureID);
            // An empty reply is taken to mean the local user donated, so the row shows done with
            // the local player's name.
            if (string.IsNullOrEmpty(ret))
            {
                ret = userService.UserId;
            }

            SetPhotoState(ret);
        }
    }

    //设置进度
    public void Init(string userID, long cursorId, string message, System.DateTime timeSpan, bool isSame)
    {
        playFabId = userID;
        this.cursorId = cursorId;
        // message must be a numeric picture ID; otherwise int.Parse throws FormatException.
        var pic = GContext.container.Resolve<Tables>().TbPicture.GetOrDefault(int.Parse(message));
        done.gameObject.SetActive(false);
        if (pic != null)
        {
            btn_donate_gray.gameObject.SetActive(false);
            btn_donate.gameObject.SetActive(false);
            pictureID = pic.ID;
            count = GContext.container.Resolve<AlbumData>().GetPictureProgress(pic.ID);
            InitPhotoState();
            text_photo_name.text = LocalizationMgr.GetText(pic.Title_l10n_key);
        }
        else
        {
            // An unknown picture shows only the grey button and fetches no state.
            btn_donate_gray.gameObject.SetActive(true);
            btn_donate.gameObject.SetActive(false);
        }

        Init(timeSpan, isSame);
    }

    async void InitPhotoState()
    {
        var ret = await clubService.GetPhotoState(playFabId, cursorId);
        SetPhotoState(ret);
    }

    private void SetPhotoState(string donateId)
    {
        // No donor yet: the donate button is shown.
        if (string.IsNullOrEmpty(donateId))
        {
            curDonateId = "";
            btn_donate_gray.gameObject.SetActive(false);
            btn_donate.gameObject.SetActive(true);
            done.gameObject.SetActive(false);
            return;
        }

        btn_donate.gameObject.SetActive(false);
        btn_donate_gray.gameObject.SetActive(false);
        done.gameObject.SetActive(true);
        curDonateId = donateId;
        // When the local user is the donor, the name comes from the profile and no subscription is
        // made.
        if (userService.UserId == curDonateId)
        {
            text_donor.text = userService.DisplayName;
            return;
        }
        
        // Created once and tied to the GameObject with AddTo, so it is disposed on destroy; the
        // filter reads curDonateId when each event arrives.
        if (disposable == null)
        {
            disposable = GContext.OnEvent<GetClubPlayInfoEvent>()
                .Where(x => x.id == curDonateId)
                .Subscribe(SetAvatar)
                .AddTo(this);
        }
        var playInfo = userService.GetPlayInfo(curDonateId);
        // With no cached play info, the donor label is left unchanged until SetAvatar receives the
        // event.
        if (playInfo != null)
        {
            this.text_donor.text = playInfo.name;
        }
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == curDonateId)
        {
            this.text_donor.text = getClubPlayInfoEvent.name;
        }
    }
}
