/*
 * Shows one picture in detail and offers a way to get it. SetData stores the picture, activates
 * the panel and calls SetState. SetState hides every optional widget, then shows either the
 * untradable notice or, for a tradable picture not yet owned, the daily request counter with an
 * ask button (when in a club) or a tip with a join button (when not). OnClickDown sends the
 * request through ClubService and counts it against the daily limit from TbGlobalConfig;
 * OnClickJoin opens the social panel.
 */
using System;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.U2D;
using asap.core;
using asap.playfab.async;
using Random = UnityEngine.Random;
using game;
using Google.Protobuf.Collections;
using GameCore;
using DG.Tweening.Plugins;

public class AlbumPictureReviewPopupPanel : MonoBehaviour
{
    public Button btn_close;
    public Button btn_mask;

    public TMP_Text text_left_time;
    public TMP_Text text_tips;
    public TMP_Text text_disable;

    public Button btn_askforfriend;
    public Button btn_join;

    public PictureItem pictureItem;

    private int count;

    private ClubService _socialData;

    private Picture data;
    void Awake()
    {
        _socialData = GContext.Resolve<ClubService>();
        pictureItem = transform.Find("root/album_photo").GetComponent<PictureItem>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        text_left_time = transform.Find("root/text_left_time").GetComponent<TMP_Text>();
        text_tips = transform.Find("root/text_tips").GetComponent<TMP_Text>();
        text_disable = transform.Find("root/text_disable").GetComponent<TMP_Text>();
        btn_askforfriend = transform.Find("root/btn_askforfriend/btn_green").GetComponent<Button>();
        btn_join = transform.Find("root/btn_join/btn_green").GetComponent<Button>();
    }
    void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_mask.onClick.AddListener(OnClickClose);
        btn_askforfriend.onClick.AddListener(OnClickDown);
        btn_join.onClick.AddListener(OnClickJoin);
    }
    void OnClickClose()
    {
        GameCore.UIManager.Instance.HideUI(UITypes.AlbumPictureReviewPopupPanel);
    }
    /// <summary>
    /// Uses IsOpenClubJoined rather than IsClubJoined, which SetState uses. The button ignores taps
    /// while ShowUI is awaited. Once the social panel is shown, this popup closes itself.
    /// </summary>
    async void OnClickJoin()
    {
        if (GContext.Resolve<ClubService>().IsOpenClubJoined)
        {
            GContext.Publish(new VibrationData(HapticTypes.MEDIUM_IMPACT));
            btn_join.enabled = false;
            await UIManager.Instance.ShowUI(UITypes.FishingSocialPanel);
            btn_join.enabled = true;
            OnClickClose();
        }
        else
        {
            GContext.Publish(new VibrationData(HapticTypes.HEAVY_IMPACT));
            ToastPanel.Show(GContext.Resolve<FishingEventData>().GetTipforUnlocked(GContext.Resolve<ClubService>().socialTipforUnlocked));
        }
    }
    /// <summary>
    /// The limit is checked before the request. The counter is raised by SetPhotoRequestCountByDay
    /// only when SendGetPhoto returns true, and its return value is used as the new count: with a
    /// limit of 5 and a returned count of 3, the text shows 2 of 5 left. The button is re-enabled
    /// whether or not the send succeeded.
    /// </summary>
    async void OnClickDown()
    {
        if (GContext.Resolve<AlbumData>().GetPhotoRequestCountByDay(0) < GContext.Resolve<Tables>().TbGlobalConfig.PictureGiftedLimitDaily)
        {
            btn_askforfriend.enabled = false;
            if (await _socialData.SendGetPhoto(data.ID))
            {
                int btnClickCount = GContext.Resolve<AlbumData>().SetPhotoRequestCountByDay(0);
                int PictureGiftedLimitDaily = GContext.Resolve<Tables>().TbGlobalConfig.PictureGiftedLimitDaily;
                text_left_time.text = LocalizationMgr.GetFormatTextValue("UI_AlbumPictureReviewPopupPanel_101001", PictureGiftedLimitDaily - btnClickCount, PictureGiftedLimitDaily);
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_37"));
                GContext.Resolve<AlbumData>().UpdatePlayerStatistics();
            }
            btn_askforfriend.enabled = true;
        }
        else
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_8"));
        }
    }

    public void SetData(Picture _data)
    {
        data = _data;
        gameObject.SetActive(true);
        pictureItem.SetData(_data, null);
        SetState();
    }

    private void SetState()
    {
        // count is the number of this picture owned. When it is above zero on a tradable picture,
        // only the picture itself stays visible.
        count = GContext.Resolve<AlbumData>().GetPictureProgress(data.ID);

        bool isClubJoined = _socialData.IsClubJoined();

        text_left_time.gameObject.SetActive(false);
        text_tips.gameObject.SetActive(false);
        btn_askforfriend.gameObject.SetActive(false);
        btn_join.gameObject.SetActive(false);

        // Returns early so that text_disable stays shown; every other path turns it off below.
        if (!data.IsTradable)
        {//无法交易
            text_disable.gameObject.SetActive(true);
            return;
        }

        text_disable.gameObject.SetActive(false);

        if (count <= 0)
        {//来股里没有
            if (isClubJoined)
            {
                text_left_time.gameObject.SetActive(true);
                int btnClickCount = GContext.Resolve<AlbumData>().GetPhotoRequestCountByDay(0);
                int PictureGiftedLimitDaily = GContext.Resolve<Tables>().TbGlobalConfig.PictureGiftedLimitDaily;
                text_left_time.text = LocalizationMgr.GetFormatTextValue("UI_AlbumPictureReviewPopupPanel_101001", PictureGiftedLimitDaily - btnClickCount, PictureGiftedLimitDaily);
                btn_askforfriend.gameObject.SetActive(true);
            }
            else
            {
                text_tips.gameObject.SetActive(true);
                btn_join.gameObject.SetActive(true);
            }
        }
    }
}
