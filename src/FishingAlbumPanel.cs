/*
 * The album season panel: a header with the season title, time left, overall progress and up to
 * three completion rewards, above a scrolling list of album cards. Awake resolves the theme, loads
 * its albums from TbAlbum and its reward drops. Start wires the buttons, clones the hidden
 * template card once per album and fills the header through SetTime and SetProgress. SetProgress
 * also refreshes every card and runs again on each RewardPanelClose event. Clicking a card opens
 * FishingAlbumPopupPanel at that album, and destroying this panel also destroys that popup and the
 * exchange popup.
 */
using System;
using System.Collections.Generic;
using cfg;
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
using Cysharp.Threading.Tasks;

public class FishingAlbumPanel : BasePanel
{
    public TMP_Text text_season_name;
    public Button btn_questionmark;
    public Button btn_bottom;
    public Button btn_close;
    public Button btn_exchange;

    //顶部赛季进度条
    public Image bg_season;
    public Image icon_season;
    public TMP_Text text_progress;
    public Image bar;
    public TMP_Text text_time;
    public RewardItem[] rewards;

    private List<AlbumItem> albumItems = new List<AlbumItem>();
    private List<Album> albumList = new List<Album>();

    public GameObject albumItem;
    public Transform content;
    private Theme theme;
    private FishingAlbumPopupPanel fishingAlbumPopupPanel;
    private List<ItemData> dropPackageList;


    //信件界面
    public GameObject AlbumInfoPopupPanel;
    public Button btn_close_inif;
    public Button btn_close_inif_mask;
    /// <summary>
    /// True only while the album popup is first being loaded; card taps during that await are
    /// ignored.
    /// </summary>
    private bool isShowing;
    void Awake()
    {
        text_season_name = transform.Find("root/title/text_title").GetComponent<TMP_Text>();
        btn_questionmark = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        btn_bottom = transform.Find("root/btn_close/bg_bottom").GetComponent<Button>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_exchange = transform.Find("root/btn_reward").GetComponent<Button>();

        bg_season = transform.Find("root/bg_title").GetComponent<Image>();
        icon_season = transform.Find("root/bg_title/icon_integral").GetComponent<Image>();
        text_progress = transform.Find("root/bg_title/bg_bar/text_progress").GetComponent<TMP_Text>();
        bar = transform.Find("root/bg_title/bg_bar/bar").GetComponent<Image>();
        text_time = transform.Find("root/bg_title/time/text_time").GetComponent<TMP_Text>();
        rewards = new RewardItem[3];
        rewards[0] = transform.Find("root/bg_title/reward_panel/reward1").GetComponent<RewardItem>();
        rewards[1] = transform.Find("root/bg_title/reward_panel/reward2").GetComponent<RewardItem>();
        rewards[2] = transform.Find("root/bg_title/reward_panel/reward3").GetComponent<RewardItem>();
        content = transform.Find("root/panel_card/ScrollView/Viewport/Content").GetComponent<Transform>();

        AlbumInfoPopupPanel = transform.Find("AlbumInfoPopupPanel").gameObject;
        btn_close_inif = transform.Find("AlbumInfoPopupPanel/btn_close").GetComponent<Button>();
        btn_close_inif_mask = transform.Find("AlbumInfoPopupPanel/mask").GetComponent<Button>();

        albumItem = transform.Find("root/panel_card/ScrollView/Viewport/Content/album").gameObject;

        // Falls back to the first entry in TbTheme when AlbumData has no theme, so the panel
        // always has albums to list.
        theme = GContext.Resolve<AlbumData>().theme ?? GContext.Resolve<Tables>().TbTheme.DataList[0];
        for (int i = 0; i < theme.AlbumList.Count; i++)
        {
            albumList.Add(GContext.Resolve<Tables>().TbAlbum[theme.AlbumList[i]]);
        }
        //设置奖励
        dropPackageList = GContext.Resolve<PlayerItemData>().GetItemDataByDropId(theme.CollectionReward);
    }
    protected override void Start()
    {
        base.Start();

        // The subscription is added to disposables so it is released together with the panel.
        GContext.OnEvent<RewardPanelClose>().Subscribe(_ => { SetProgress(); }).AddTo(disposables);

        AlbumInfoPopupPanel.SetActive(false);
        albumItem.SetActive(false);

        btn_questionmark.onClick.AddListener(() =>
        {
            AlbumInfoPopupPanel.SetActive(true);
        });
        btn_close.onClick.AddListener(OnClickClose);
        btn_bottom.onClick.AddListener(OnClickClose);
        btn_exchange.onClick.AddListener(OnClickExchange);

        btn_close_inif.onClick.AddListener(() =>
        {
            AlbumInfoPopupPanel.SetActive(false);
        });
        btn_close_inif_mask.onClick.AddListener(() =>
        {
            AlbumInfoPopupPanel.SetActive(false);
        });

        //头部赛季数据
        text_season_name.text = LocalizationMgr.GetText(theme.Title_l10n_key);
        for (int i = 0; i < albumList.Count; i++)
        {
            // The template card stays inactive and only its clones are shown. AddComponent on an
            // active object runs AlbumItem's Awake at once, so its fields are cached before
            // SetProgress calls SetData later in Start.
            var newItem = GameObject.Instantiate(albumItem, content);
            newItem.SetActive(true);
            newItem.name = i.ToString();
            newItem.AddComponent<AlbumItem>();
            albumItems.Add(newItem.GetComponent<AlbumItem>());
        }
        //设置赛季结算奖励
        for (int i = 0; i < rewards.Length; i++)
        {
            // Reward widgets beyond the drop list are hidden; for example, two drops leave the
            // third widget hidden.
            if (dropPackageList.Count > i)
            {
                rewards[i].SetData(dropPackageList[i]);
            }
            else
            {
                rewards[i].gameObject.SetActive(false);
            }
        }
        SetTime();
        SetProgress();
        GContext.Publish(new OnEventTriggerGuide(GetType().Name));
    }
    private void SetAlbumItem()
    {
        for (int i = 0; i < albumItems.Count; i++)
        {
            albumItems[i].SetData(i, albumList[i], OnClickAlbumItem);
        }
    }

    /// <summary>
    /// The first click awaits GetUIAsync, caches the popup and gives it albumList; later clicks
    /// reuse the cached popup and only pass the card's index.
    /// </summary>
    private async void OnClickAlbumItem(AlbumItem item)
    {
        if (isShowing)
        {
            return;
        }
        if (fishingAlbumPopupPanel == null)
        {
            isShowing = true;
            fishingAlbumPopupPanel = (await UIManager.Instance.GetUIAsync(UITypes.FishingAlbumPopupPanel)).GetComponent<FishingAlbumPopupPanel>();
            fishingAlbumPopupPanel.albumList = albumList;
            isShowing = false;
        }

        fishingAlbumPopupPanel.SetData(item.index);
    }
    void OnClickClose()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingAlbumPanel);
    }
    async void OnClickExchange()
    {
        btn_exchange.enabled = false;
        await UIManager.Instance.ShowUI(UITypes.AlbumExchangePopupPanel);
        btn_exchange.enabled = true;

    }


    private void SetTime()
    {
        // Only days and hours are shown: 3 days, 5 hours and 40 minutes left formats as "03d05h".
        TimeSpan timerTemp = GContext.Resolve<AlbumData>().GetAlbumEndTime() - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
        text_time.text = GameCore.LocalizationMgr.GetFormatTextValue("UI_FishingAlbumPanel_101002",
                   timerTemp.Days.ToString("00") + "d" +
                   timerTemp.Hours.ToString("00") + "h");
    }

    /// <summary>
    /// Sums owned and total pictures over all albums. For example, albums at 3/8 and 8/8 give
    /// "11/16" and a fill of 0.6875. The rewards are marked received only when the owned sum
    /// reaches the total.
    /// </summary>
    private void SetProgress()
    {
        SetAlbumItem();
        int maxCount = albumList.Count;
        int curCount = 0;
        int progressCount = 0;

        for (int i = 0; i < maxCount; i++)
        {
            progressCount += GContext.Resolve<AlbumData>().GetAlbumProgress(albumList[i].PictureList);
            curCount += albumList[i].PictureList.Count;
        }

        if (progressCount >= curCount)
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                rewards[i].SetReceived(true);
            }
        }
        text_progress.text = $"{progressCount}/{curCount}";
        // Unity's object check skips the fill when the bar has been destroyed, since this method
        // can also run from the event subscription.
        if (bar)
        {
            bar.fillAmount = progressCount / (float)curCount;
        }
    }
    /// <summary>
    /// Publishes on every disable, not only when the panel is destroyed.
    /// </summary>
    private void OnDisable()
    {
        GContext.Publish(new RestartShowHomeUIEvent());
    }
    protected override void OnDestroy()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.FishingAlbumPopupPanel);
        GameCore.UIManager.Instance.DestroyUI(UITypes.AlbumExchangePopupPanel);
        base.OnDestroy();
    }
}
