/*
 * Runs the fishing-duel lobby screen. It shows rank, trophy progress, the stake multiplier,
 * tickets and the countdown to the event's end. When the player confirms with enough tickets, it
 * switches to a matching view that cycles random robot opponents, settles on the manager's chosen
 * robot and hands off to the duel act. A new FishingDuelManager is registered in the shared
 * container in Awake and unregistered on close, so other panels resolve this panel's instance
 * while it lives. Awake caches widgets by path, Start wires buttons and fills the middle view, and
 * ShowPanel switches views. The countdown runs only while the middle view shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public class EventFishingDuelPanel : BasePanel
{
    private Tables tables;
    private Button btn_close;
    private GameObject btn_close_image;
    private Animation anim;
    private GameObject MiddlePanel;

    #region MidlePanel

    private TMP_Text text_time;
    private Image icon_rank;
    private TMP_Text text_rank;
    private Button btn_questionmark;
    private GameObject bg_bar;
    private Image bar;
    private TMP_Text text_progress;
    private Button btn_reward;
    private List<RewardItemNew> rewardItemNews;
    private TMP_Text win_text_num;
    private TMP_Text loss_text_num;
    private TMP_Text middle_text_time;
    private Button icon_ticket;
    private Button btn_confirm;
    private TMP_Text text_num;
    private Button btn_beilv;
    private Button btn_beilv_max;
    private TMP_Text text_beilv;
    private TMP_Text text_beilv_max;
    private TMP_Text text_beilv_show;
    private CanvasGroup beilvpanel;
    private Transform beilvpanel_max;
    private Transform bg_beilvlpanel;
    private TMP_Text text_beilvpanel_title;
    private TMP_Text text_beilvpanel_content;

    #endregion

    #region MatchingPanel

    private GameObject matchingPanel;
    private DuelMatchPlayer myself;
    private DuelMatchPlayer enermy;
    private GameObject fx_ui_matchingPanel_match_glow_01;
    private TMP_Text match_text_time;
    private Button but_stop;
    /// <summary>
    /// Handle of the running StartMaching coroutine, kept so OnClickStop can halt it; null while no
    /// match is running.
    /// </summary>
    private Coroutine matchIng;

    #endregion

    private FishingDuelManager FDM;

    /// <summary>
    /// Pooled looping sound for the matching phase; set by PlayLoopAudio and cleared by
    /// StopLoopAudio after it is returned to the pool.
    /// </summary>
    private Sound audio_matchingloop;
    /// <summary>
    /// Filled asynchronously by LoadAudio, so it stays null until the Addressables load completes.
    /// </summary>
    private AudioClip audio_ui_fishingduel_matchingloop;

    private IUIService uiService;
    /// <summary>
    /// Countdown from SetTimer; StopTimer cancels it when matching starts so the event end cannot
    /// close the panel mid-match.
    /// </summary>
    private Timer timer;
    private FishingEventData fishingEventData;
    private Button btn_advert;
    private GameObject randomMapPanel;
    private TicketTips ticket_tips;
    private Button btn_buff;
    private Image buff_icon;
    private TMP_Text text_buff;
    /// <summary>
    /// Server-time result subscription; it is disposed before each new subscribe, so at most one is
    /// live at a time.
    /// </summary>
    private IDisposable disRequestSvrTime;

    void Awake()
    {
        fishingEventData = GContext.container.Resolve<FishingEventData>();
        uiService = GContext.container.Resolve<IUIService>();
        tables = GContext.container.Resolve<Tables>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_close_image = transform.Find("root/btn_close/Image").gameObject;
        // Any manager left registered from an earlier panel is removed first, so resolvers get the
        // instance created here.
        GContext.container.Unregister<FishingDuelManager>();
        FDM = new FishingDuelManager();
        GContext.container.RegisterInstance(FDM);
        btn_advert = transform.Find("root/MiddlePanel/btn_advert").GetComponent<Button>();
        #region MiddlePanel

        btn_beilv = transform.Find("root/MiddlePanel/beilv").GetComponent<Button>();
        btn_beilv_max =  transform.Find("root/MiddlePanel/beilv_max").GetComponent<Button>();
        text_beilv = transform.Find("root/MiddlePanel/beilv/text_beilv").GetComponent<TMP_Text>();
        text_beilv_max = transform.Find("root/MiddlePanel/beilv_max/text_beilv").GetComponent<TMP_Text>();
        beilvpanel_max = transform.Find("root/MiddlePanel/beilvpanel/bg_beilv_max").GetComponent<Transform>();
        bg_beilvlpanel = transform.Find("root/MiddlePanel/beilvpanel/bg_beilv").GetComponent<Transform>();
        
        beilvpanel = transform.Find("root/MiddlePanel/beilvpanel").GetComponent<CanvasGroup>();
        text_beilvpanel_title = transform.Find("root/MiddlePanel/beilvpanel/text_title").GetComponent<TMP_Text>();
        text_beilvpanel_content = transform.Find("root/MiddlePanel/beilvpanel/bg_beilv/text_beilv").GetComponent<TMP_Text>();

        ticket_tips = transform.Find("root/MiddlePanel/ticket_tips").GetComponent<TicketTips>();
        anim = GetComponent<Animation>();

        MiddlePanel = transform.Find("root/MiddlePanel").gameObject;
        text_time = transform.Find("root/MiddlePanel/text_time").GetComponent<TMP_Text>();
        icon_rank = transform.Find("root/MiddlePanel/rank/icon_rank").GetComponent<Image>();
        text_rank = transform.Find("root/MiddlePanel/rank/text_rank").GetComponent<TMP_Text>();
        btn_questionmark = transform.Find("root/MiddlePanel/rank/text_rank/btn_questionmark").GetComponent<Button>();
        bg_bar = transform.Find("root/MiddlePanel/rank/bg_bar").gameObject;
        bar = transform.Find("root/MiddlePanel/rank/bg_bar/bar").GetComponent<Image>();
        text_progress = transform.Find("root/MiddlePanel/rank/bg_bar/text_progress").GetComponent<TMP_Text>();
        btn_reward = transform.Find("root/MiddlePanel/rank/btn_reward").GetComponent<Button>();
        rewardItemNews = new List<RewardItemNew>();
        var layout_reward = transform.Find("root/MiddlePanel/layout_reward");
        // The bound is read once from childCount, so every child of layout_reward, in order,
        // becomes one reward slot.
        for (int i = layout_reward.childCount, t = 0; t < i; t++)
        {
            rewardItemNews.Add(layout_reward.GetChild(t).GetComponent<RewardItemNew>());
        }

        icon_ticket = transform.Find("root/MiddlePanel/icon_ticket").GetComponent<Button>();
        win_text_num = transform.Find("root/MiddlePanel/info/win/text_num").GetComponent<TMP_Text>();
        loss_text_num = transform.Find("root/MiddlePanel/info/loss/text_num").GetComponent<TMP_Text>();
        btn_confirm = transform.Find("root/MiddlePanel/btn_confirm/btn_green").GetComponent<Button>();
        middle_text_time = transform.Find("root/MiddlePanel/text_time").GetComponent<TMP_Text>();
        text_num = transform.Find("root/MiddlePanel/icon_ticket/text_num").GetComponent<TMP_Text>();

        #endregion

        #region MatchingPanel

        matchingPanel = transform.Find("root/matchingPanel").gameObject;
        myself = transform.Find("root/matchingPanel/myself").GetComponent<DuelMatchPlayer>();
        enermy = transform.Find("root/matchingPanel/enermy").GetComponent<DuelMatchPlayer>();
        match_text_time = transform.Find("root/matchingPanel/text_time").GetComponent<TMP_Text>();
        but_stop = transform.Find("root/matchingPanel/btn_stop/btn_green").GetComponent<Button>();
        fx_ui_matchingPanel_match_glow_01 = transform.Find("root/matchingPanel/enermy/fx_ui_matchingPanel_match_glow_01").gameObject;

        #endregion

        randomMapPanel = transform.Find("root/RandomMapPanel").gameObject;
        // Stays hidden until PlayRandomMap shows it after the opponent is fixed.
        randomMapPanel.SetActive(false);
        
        // Not awaited: Awake returns before the clip arrives.
        LoadAudio();
        
        btn_buff = transform.Find("root/MiddlePanel/btn_buff").GetComponent<Button>();
        buff_icon = transform.Find("root/MiddlePanel/btn_buff/icon").GetComponent<Image>();
        text_buff = transform.Find("root/MiddlePanel/btn_buff/text_buff").GetComponent<TMP_Text>();
    }

    /// <summary>
    /// Loads the matching loop clip by its Addressables key and stores it when the task completes.
    /// </summary>
    async void LoadAudio()
    {
        AudioClip sound = await Addressables
            .LoadAssetAsync<AudioClip>("audio_ui_fishingduel_matchingloop").Task;
        audio_ui_fishingduel_matchingloop = sound;
    }

    protected override void Start()
    {
        base.Start();
        GContext.Publish(new HideHomePanelEvent());
        // Starting in the middle view also starts the end-of-event countdown.
        ShowPanel(false);
        btn_close.onClick.AddListener(OnClickClose);
        InitMiddlePanel();
        but_stop.onClick.AddListener(OnClickStop);
        IUserService userService = GContext.container.Resolve<IUserService>();
        
        {
            // The player's own card in the matching view copies whatever sprite icon_rank holds
            // after InitMiddlePanel requested the rank icon, and shows current trophy progress.
            string image = userService.AvatarUrl;
            uiService.SetHeadImage(myself.icon_head, image);
            myself.text_name.text = userService.DisplayName;
            myself.icon_rank.sprite = icon_rank.sprite;
            myself.text_score.text = ConvertTools.GetNumberString2(FDM.duelData.progress);
        }
        btn_beilv.onClick.AddListener(OnclickMagnification);
        btn_beilv_max.onClick.AddListener(OnclickMagnification);
        // The multiplier hint starts invisible; OnclickMagnification fades it in and out.
        beilvpanel.alpha = 0;
        // Picks the normal or max multiplier button and fills rewards, trophies and tickets for
        // the current multiplier.
        SetShowMagnification();
        btn_reward.onClick.AddListener(() => { UIManager.Instance.ShowUI(UITypes.EventFishingDuelRewardPopupPanel); });

        btn_advert.onClick.AddListener((() =>
        {
            UIManager.Instance.ShowUI(UITypes.EventFishingduelShopPopupPanel);
        }));

        // The item with id 2051 is used only for its localized name in the ticket hint text.
        var itemData = tables.TbItem.GetOrDefault(2051);
        var name = LocalizationMgr.GetText(itemData.Name_l10n_key);
        ticket_tips.SetText(LocalizationMgr.GetFormatTextValue("UI_EventPartnerFishbowlPanel_27", name));
        // The buff button shows only when the manager has a solo mode, and only then gets its
        // icon, title and click handler.
        btn_buff.gameObject.SetActive(FDM.eventSoloMode != null);
        if (FDM.eventSoloMode != null)
        {
            var icon = FDM.eventSoloMode.Icon;
            uiService.SetImageSprite(buff_icon, icon);
            btn_buff.onClick.AddListener(OnClickBuff);
            text_buff.text = LocalizationMgr.GetText(FDM.eventSoloMode.Title_l10n_key);

        }
    }

    private void OnClickBuff()
    {
        UIManager.Instance.ShowUI(UITypes.EventFishingDuelBuffPopupPanel);
    }

    /// <summary>
    /// Steps the manager's multiplier, refreshes buttons, rewards and tickets, then shows the hint
    /// at full opacity and fades it to 0 over 2 seconds after a 1-second delay.
    /// </summary>
    private void OnclickMagnification()
    {
        FDM.SetMagnification();
        text_beilv.text =text_beilv_max.text=  $"x{FDM.magnification}";
        SetShowMagnification();
        
        beilvpanel.alpha = 1;
        // Kills a fade still running from an earlier click, so repeated clicks restart the hold
        // instead of stacking tweens.
        beilvpanel.DOKill();
        beilvpanel.DOFade(0, 2).SetDelay(1);
    }

    /// <summary>
    /// At max, the plain button and hint background are swapped for their max variants and the hint
    /// reads MAX instead of the factor.
    /// </summary>
    private void SetShowMagnification()
    {
        var isMax = FDM.IsMaxMagnification();
        btn_beilv.gameObject.SetActive(!isMax);
        btn_beilv_max.gameObject.SetActive(isMax);
        beilvpanel_max.gameObject.SetActive(isMax);
        bg_beilvlpanel.gameObject.SetActive(!isMax);
        text_beilvpanel_content.text = isMax?"MAX":$"x{FDM.magnification}";
        text_beilv.text = text_beilv_max.text =$"x{FDM.magnification}";
        SetReward();
    }
    /// <summary>
    /// Shows tickets held over the tickets one match costs, which equals the multiplier. For
    /// example, 2 tickets at x3 shows a red 2/3, while 3 at x3 shows a plain 3/3.
    /// </summary>
    void SetEnergy()
    {
        var totalNum = FDM.magnification;
        var num = FDM.duelData.tickets;
        if (totalNum > num)
        {
            text_num.text = $"<color=red>{num}/{totalNum}</color>";
        }
        else
        {
            text_num.text = $"{num}/{totalNum}";
        }
    }

    private void SetReward()
    {
        // Each slot up to the reward count gets its reward scaled by the multiplier, so a reward
        // of 10 at x2 shows 20. Surplus slots are hidden, and a null list leaves the slots
        // unchanged.
        List<ItemData> itemDatas = FDM.GetReward();

        if (itemDatas != null)
        {
            var count = itemDatas.Count;
            for (int i = 0, len = rewardItemNews.Count; i < len; i++)
            {
                if (i < count)
                {
                    // The multiplication writes into the returned item itself before the slot
                    // receives it.
                    itemDatas[i].count *= FDM.magnification;
                    rewardItemNews[i].SetData(itemDatas[i], true, false, false);
                }
                else
                {
                    rewardItemNews[i].gameObject.SetActive(false);
                }
            }
        }

        // Trophies scale the same way: a WinTrophy of 30 at x2 shows +60.
        win_text_num.text = $"+{FDM.eventSolomain.WinTrophy*FDM.magnification}";
        loss_text_num.text = $"-{FDM.eventSolomain.LoseTrophy*FDM.magnification}";
        SetEnergy();
    }


    /// <summary>
    /// Checks connectivity first, then wires the ticket, confirm and rank-help buttons and fills
    /// the rank icon, rank name, progress and scaled win/loss trophies.
    /// </summary>
    private void InitMiddlePanel()
    {
        DoConsumeBait();
        icon_ticket.onClick.AddListener(OnClickIcon);
        btn_confirm.onClick.AddListener(OnClickMaching);
        btn_questionmark.onClick.AddListener((() =>
        {
            UIManager.Instance.ShowUI(UITypes.EventFishingDuelRankPopupPanel);
        }));
        uiService.SetImageSprite(icon_rank, FDM.eventSolomain.RankIcon);
        text_rank.text = LocalizationMgr.GetText(FDM.eventSolomain.RankText_l10n_key);
        text_progress.text = $"{FDM.duelData.progress}";
        win_text_num.text = $"+{FDM.eventSolomain.WinTrophy*FDM.magnification}";
        loss_text_num.text = $"-{FDM.eventSolomain.LoseTrophy*FDM.magnification}";
    }

    /// <summary>
    /// Acts only when the device reports NotReachable. It is handed to the popup's Init twice, so a
    /// popup action that invokes it re-checks and reopens the popup while still offline.
    /// </summary>
    void DoConsumeBait()
    {
        Debug.Log("NetworkReachability");

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("NetworkReachability.NotReachable");
            NoInternet();
        }
    }

    /// <summary>
    /// Waits for the confirm popup to load, then fills it with localized title and button texts.
    /// </summary>
    async void NoInternet()
    {
        var prefabPanel = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var noticeConfirmPopupPanel = prefabPanel.GetComponent<NoticeConfirmPopupPanel>();
        var absentTitle = LocalizationMgr.GetText("UI_FishingReconnectPanel_101003");
        var absentConfirm = LocalizationMgr.GetText("UI_FishingRewardPanel_101022");
        var absentCancel = LocalizationMgr.GetText("UI_FishingReconnectPanel_101002");
        noticeConfirmPopupPanel.Init(1, absentCancel, absentTitle, DoConsumeBait, null, DoConsumeBait, absentConfirm);
    }

    private void OnClickMaching()
    {
        // A match costs as many tickets as the multiplier. With too few, the click only toggles
        // the ticket hint 50 units above the button, and matching does not start.
        if (FDM.duelData.tickets < FDM.magnification)
        {
            //提示钥匙不够
            var pos = btn_confirm.transform.position;
            pos.y+=50;
            ticket_tips.SetPos(pos);
            ticket_tips.gameObject.SetActive(!ticket_tips.gameObject.activeSelf);
            return;
        }
        // Disposes any earlier subscription so a single handler watches server-time results for
        // this match.
        disRequestSvrTime?.Dispose();
        disRequestSvrTime = GContext.OnEvent<RequestSvrTimeEvent>().Subscribe(RequestSvrTimeEvent);

        // Entering the matching view also stops the countdown.
        ShowPanel(true);
        matchIng = StartCoroutine(StartMaching());
    }

    /// <summary>
    /// A failed server-time request aborts matching and returns to the middle view.
    /// </summary>
    private void RequestSvrTimeEvent(RequestSvrTimeEvent requestSvrTimeEvent)
    {
        if (!requestSvrTimeEvent.Status)
        {
            OnClickStop();
        }
    }

    /// <summary>
    /// Toggles the same ticket hint, placed 40 units above the ticket icon.
    /// </summary>
    private void OnClickIcon()
    {
        var pos = icon_ticket.transform.position;
        pos.y += 40;
        ticket_tips.SetPos(pos);
        ticket_tips.gameObject.SetActive(!ticket_tips.gameObject.activeSelf);
    }

    /// <summary>
    /// Both the subscription and the coroutine are null-checked, so this works when no match is
    /// running.
    /// </summary>
    private void OnClickStop()
    {
        disRequestSvrTime?.Dispose();
        disRequestSvrTime = null;
        if (matchIng != null)
        {
            StopCoroutine(matchIng);
            matchIng = null;
        }

        ShowPanel(false);
    }

    /// <summary>
    /// During matching, the close button is disabled and its image hidden; any matching loop sound
    /// is stopped on every switch.
    /// </summary>
    private void ShowPanel(bool isMatch)
    {
        if (isMatch)
        {
            StopTimer();
        }
        else
        {
            SetTimer();
        }

        btn_close.enabled = !isMatch;
        btn_close_image.SetActive(!isMatch);
        MiddlePanel.SetActive(!isMatch);
        matchingPanel.SetActive(isMatch);
        StopLoopAudio();
    }

    /// <summary>
    /// Stops any current loop first so one pooled sound plays, using whatever clip LoadAudio has
    /// stored so far.
    /// </summary>
    private void PlayLoopAudio()
    {
        StopLoopAudio();
        audio_matchingloop = GContext.container.Resolve<ISoundService>()
            .GetNewUISound(audio_ui_fishingduel_matchingloop, false);
        audio_matchingloop.audioSource.Play();
        audio_matchingloop.audioSource.loop = true;
    }

    private void StopLoopAudio()
    {
        if (audio_matchingloop)
        {
            audio_matchingloop.audioSource.Stop();
            audio_matchingloop.ReturnPool();
            audio_matchingloop = null;
        }
    }

    /// <summary>
    /// Plays a 1 s intro, then shuffles random robots, first at fixed 0.1 s ticks, then at slowing
    /// ticks. It then shows the manager's fixed robot, plays the end and map animations and enters
    /// the duel.
    /// </summary>
    private IEnumerator StartMaching()
    {
        anim.Play("eventfishingduelpanel_show");

        var robots = tables.TbRobot.DataMap;
        var RobotAccountList = FDM.eventSolomain.RobotAccountList;

        var matchTime = FDM.eventSoloConfig.MatchTime;
        // Integer Random.Range excludes the upper bound. With MatchTime 3 and 6, time is 3, 4 or
        // 5, so the fast phase lasts 0, 1 or 2 seconds.
        int time = UnityEngine.Random.Range(matchTime[0], matchTime[1]);

        float machTimeM = time - matchTime[0];

        // Each shuffle picks a random robot group from the rank's account list, then a random
        // robot in that group, and shows the group's trophy with it.
        int accountId = RobotAccountList[UnityEngine.Random.Range(0, RobotAccountList.Count)];
        var eventSoloRobot = tables.TbEventSoloRobot.GetOrDefault(accountId);
        var list = eventSoloRobot.RobotList;
        accountId = list[UnityEngine.Random.Range(0, list.Count)];
        var robot = robots[accountId];

        SetRobot(robot, eventSoloRobot.Trophy);
        yield return new WaitForSeconds(1);
        PlayLoopAudio();

        anim.Play("eventfishingduelpanel_loop");
        float t = 0.1f;
        while (machTimeM > 0)
        {
            accountId = RobotAccountList[UnityEngine.Random.Range(0, RobotAccountList.Count)];
            eventSoloRobot = tables.TbEventSoloRobot.GetOrDefault(accountId);
            list = eventSoloRobot.RobotList;
            accountId = list[UnityEngine.Random.Range(0, list.Count)];
            robot = robots[accountId];


            SetRobot(robot, eventSoloRobot.Trophy);

            machTimeM -= t;
            yield return new WaitForSeconds(t);
        }

        // The slowing phase spans the minimum match time: each delay is 1.2 times the last (0.12,
        // 0.144, 0.173 and so on). With MatchTime[0] of 3, it ends after 10 ticks, with a last
        // delay near 0.62 s.
        machTimeM = matchTime[0];

        float speedUp = 1.2f;
        while (machTimeM > 0)
        {
            accountId = RobotAccountList[UnityEngine.Random.Range(0, RobotAccountList.Count)];
            eventSoloRobot = tables.TbEventSoloRobot.GetOrDefault(accountId);
            list = eventSoloRobot.RobotList;
            accountId = list[UnityEngine.Random.Range(0, list.Count)];
            robot = robots[accountId];

            SetRobot(robot, eventSoloRobot.Trophy);
            t *= speedUp;
            machTimeM -= t;
            yield return new WaitForSeconds(t);
        }

        // Stopping is no longer offered once the final opponent is fixed.
        but_stop.gameObject.SetActive(false);
        fx_ui_matchingPanel_match_glow_01.SetActive(true);

        // The shown opponent is the manager's robotId, with its rank icon from robotSolomain and
        // trophies from eventSoloRobot, not the last shuffled pick.
        accountId = FDM.robotId;
        robot = robots[accountId];
        uiService.SetHeadImage(enermy.icon_head, robot.Avatar);
        enermy.text_name.text = LocalizationMgr.GetText(robot.Name_l10n_key);
        uiService.SetImageSprite(enermy.icon_rank, FDM.robotSolomain.RankIcon);
        enermy.text_score.text = ConvertTools.GetNumberString2(FDM.eventSoloRobot.Trophy);

        StopLoopAudio();
        //此处是匹配动画
        yield return new WaitForSeconds(t);
        anim.Play("eventfishingduelpanel_matchingend");

        yield return new WaitForSeconds(0.5f);
        anim.Play("eventfishingduelpanel_maprandom");
        // PlayRandomMap also ends the server-time subscription, so a late failure no longer aborts
        // the match once the map draw starts.
        PlayRandomMap();
        
        PlayLoopAudio();
        yield return new WaitForSeconds(2);
        StopLoopAudio();
        EnterDuel();
    }

    /// <summary>
    /// The match is made: the duel's map is drawn, the stake joined (tickets and the loss's trophies taken), and the
    /// duel act loaded in this panel's place; the act shows the panel again when it ends.
    /// </summary>
    private void EnterDuel()
    {
        FDM.SetMapId(FDM.GetRandmMap());
        FDM.OnJoin();
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelPanel);
        GContext.Publish(new UnloadActToNextAct(nameof(FishingDuelAct)));
    }

    /// <summary>
    /// The rank icon comes from a random tier in the player's RobotTierList, using the last config
    /// row with that tier, independent of the robot and trophy passed in.
    /// </summary>
    private void SetRobot(Robot robot, int trophy)
    {
        var robotTierList = FDM.eventSolomain.RobotTierList;
        int robotTier = robotTierList[UnityEngine.Random.Range(0, robotTierList.Count)];
        var eventSolomain =
            tables.TbEventSolomain.DataList.FindLast(t => t.RankTier == robotTier);

        uiService.SetHeadImage(enermy.icon_head, robot.Avatar);
        enermy.text_name.text = LocalizationMgr.GetText(robot.Name_l10n_key);
        uiService.SetImageSprite(enermy.icon_rank, eventSolomain.RankIcon);
        enermy.text_score.text = ConvertTools.GetNumberString2(trophy);
    }

    /// <summary>
    /// Unregisters the shared manager before destroying the panel, then disposes the server-time
    /// subscription.
    /// </summary>
    public void OnClickClose()
    {
        GContext.container.Unregister<FishingDuelManager>();
        GContext.Publish(new RestartShowHomeUIEvent());
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelPanel);
        disRequestSvrTime?.Dispose();
        disRequestSvrTime = null;
    }

    /// <summary>
    /// Targets the event end minus the settlement window; with SettlementTime 3600, the panel
    /// closes an hour before the event ends.
    /// </summary>
    private void SetTimer()
    {
        StopTimer();
        var endDateTime = fishingEventData.GetEventEndTime(fishingEventData.duelData.eventID)
            .AddSeconds(-tables.TbEventSoloConfig.SettlementTime);
        var now = endDateTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",
            ConvertTools.ConvertTime2(now.Days, now.Hours, now.Minutes, now.Seconds));
        var totalSeconds = now.TotalSeconds;
        // With under a second left, or the target already passed, Refresh closes the panel at once
        // instead of starting a timer.
        if (totalSeconds < 1)
        {
            Refresh();
            return;
        }

        // Refresh fires after the remaining seconds. Each update recomputes the time left from the
        // clock rather than from elapsed.
        timer = this.AttachTimer((float) totalSeconds, Refresh, elapsed =>
        {
            now = endDateTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end",
                ConvertTools.ConvertTime2(now.Days, now.Hours, now.Minutes, now.Seconds));
        });
    }

    private void StopTimer()
    {
        timer?.Cancel();
        timer = null;
    }

    /// <summary>
    /// Closes this panel and the rank, reward and shop popups that may sit over it once the duel
    /// window ends.
    /// </summary>
    private void Refresh()
    {
        timer?.Cancel();
        timer = null;
        OnClickClose();
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRankPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRewardPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.EventFishingduelShopPopupPanel);
    }

    private void PlayRandomMap()
    {
        disRequestSvrTime?.Dispose();
        disRequestSvrTime = null;
        randomMapPanel.SetActive(true);
    }
}
