/*
 * Runs the fishing duel screen's top score area and bottom controls. Awake caches child objects by
 * fixed paths and subscribes to events; Start wires the buttons and fills both players' heads,
 * names and zero scores. The player's score arrives through the duel manager's FishingSuccess
 * events, while the robot side is driven by outside calls to RobotStartFish, then RobotEndFish or
 * SetNotFish. Both score paths count the shown total up to the manager's value after a one-second
 * delay, and then retween the shared balance bar. At start, the table rod list decides whether the
 * rod button shows its red dot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using game;
using cfg;
using GameCore;
using DG.Tweening;
using UnityEngine.AddressableAssets;

public class EventFishingDuelArea : BasePanel
{
    UIButton btn_play;
    Button btn_yugan;
    GameObject rodPanel;
    Animator btn_play_anim;
    GameObject DownPanel;
    TMP_Text text_time;
    TMP_Text text_time_red;
    EventFishingDuelTopArea eventFishingDuelTopArea;
    FishingDuelManager FDM;
    IUIService uiService;

    private Button btn_statistics;
    private GameObject statistics;
    private GameObject redpoint;

    private Animation enermy_progress;
    private GameObject text_catching;
    private GameObject catching_fish;
    private GameObject fx_firing;
    private Image icon_tag;
    private GameObject fish_escape;

    /// <summary>
    /// Set by RobotStartFish to the widget matching the fish quality, then used by RobotEndFish and
    /// SetNotFish; it stays null until the first RobotStartFish call.
    /// </summary>
    private DuelFishInfo info;
    private DuelFishInfo fish_info;
    private DuelFishInfo fish_info_yellow;
    private DuelFishInfo fish_info_red;


    private PlayerFishData playerFishData;


    /// <summary>
    /// Id given to the balance bar tween so that SetBar and OnDestroy can kill a running bar tween
    /// by id.
    /// </summary>
    private string doTweenKey = "EventFishingDuelArea";

    /// <summary>
    /// Loop condition of PlayFishEscape; StopFishEscape clears it and also stops the coroutine
    /// through fishEscapeCoroutine.
    /// </summary>
    private bool playFishEscape = false;
    private Coroutine fishEscapeCoroutine;
    void Awake()
    {
        playerFishData = GContext.container.Resolve<PlayerFishData>(); ;
        uiService = GContext.container.Resolve<IUIService>();
        FDM = GContext.container.Resolve<FishingDuelManager>();
        eventFishingDuelTopArea = transform.Find("root/TopArea").GetComponent<EventFishingDuelTopArea>();
        btn_play = transform.Find("root/DownPanel/btn_play").GetComponent<UIButton>();
        btn_play_anim = btn_play.GetComponent<Animator>();
        text_time = transform.Find("root/TopArea/bg_bar/text_time").GetComponent<TMP_Text>();
        text_time_red = transform.Find("root/TopArea/bg_bar/text_time_red").GetComponent<TMP_Text>();

        enermy_progress = transform.Find("root/TopArea/enermy_progress").GetComponent<Animation>();
        text_catching = transform.Find("root/TopArea/enermy_progress/bg").gameObject;
        catching_fish = transform.Find("root/TopArea/enermy_progress/catching_fish").gameObject;
        fx_firing = transform.Find("root/TopArea/enermy_progress/catching_fish/escape_fish/fx_firing").gameObject;
        icon_tag = transform.Find("root/TopArea/enermy_progress/catching_fish/icon_tag").GetComponent<Image>();
        fish_escape = transform.Find("root/TopArea/enermy_progress/fish_escape").gameObject;
        fish_info = transform.Find("root/TopArea/enermy_progress/fish_info").GetComponent<DuelFishInfo>();
        fish_info_yellow = transform.Find("root/TopArea/enermy_progress/fish_info_yellow").GetComponent<DuelFishInfo>();
        fish_info_red = transform.Find("root/TopArea/enermy_progress/fish_info_red").GetComponent<DuelFishInfo>();

        DownPanel = transform.Find("root/DownPanel").gameObject;

        // Only FishingSuccess state changes reach OnMyPTSAdd; the subscription is tied to the
        // panel's disposables.
        FDM.eventAggregator.GetEvent<FishingChangeStateEvent>().Where(x => x.fishState == FishingChangeState.FishingSuccess).Subscribe(OnMyPTSAdd).AddTo(disposables);

        btn_statistics = transform.Find("root/DownPanel/btn_layout/btn_statistics").GetComponent<Button>();
        statistics = transform.Find("root/event_fishingduel_statistics").gameObject;
        rodPanel = transform.Find("root/event_fishingduel_rod_change").gameObject;
        redpoint = transform.Find("root/DownPanel/btn_yugan/redpoint").gameObject;
        btn_yugan = transform.Find("root/DownPanel/btn_yugan").GetComponent<Button>();

        // Shows or hides the whole top area according to the event's Status.
        GContext.OnEvent<RequestSvrTimeEvent>().Subscribe((requestSvrTimeEvent) => RequestSvrTimeEvent(requestSvrTimeEvent)).AddTo(disposables);
    }
    protected override void Start()
    {
        base.Start();
        btn_play.onDown.AddListener(StartAutoTimer);
        btn_play.onUp.AddListener(StopCoroutineTimer);
        btn_play.onClick.AddListener(OnClickPlay);
        btn_yugan.onClick.AddListener(OnClickRod);
        btn_statistics.onClick.AddListener(() =>
        {
            statistics.SetActive(!statistics.activeSelf);
        });

        var userSvr = GContext.container.Resolve<IUserService>();
        var playerdata = userSvr.AvatarUrl;
        uiService.SetHeadImage(eventFishingDuelTopArea.icon_head_myself, playerdata);
        eventFishingDuelTopArea.text_name_myself.text = userSvr.DisplayName;
        eventFishingDuelTopArea.text_point_myself.text = "0";
        eventFishingDuelTopArea.text_add_myself.gameObject.SetActive(false);

        var robot = GContext.container.Resolve<Tables>().TbRobot.DataMap[FDM.robotId];
        uiService.SetHeadImage(eventFishingDuelTopArea.icon_head_enermy, robot.Avatar);
        eventFishingDuelTopArea.text_name_enermy.text = robot.Name;
        eventFishingDuelTopArea.text_point_enermy.text = "0";
        eventFishingDuelTopArea.text_add_enermy.gameObject.SetActive(false);

        // Starts the bar at the midpoint, matching the equal zero scores.
        eventFishingDuelTopArea.bar_myself.fillAmount = 0.5f;

        SetDownPanel(true);

        InitRodList();
    }
    void RequestSvrTimeEvent(RequestSvrTimeEvent requestSvrTimeEvent)
    {
        eventFishingDuelTopArea.gameObject.SetActive(requestSvrTimeEvent.Status);
    }

    void OnClickRod()
    {
        redpoint.SetActive(false);
        rodPanel.SetActive(true);
        DownPanel.SetActive(false);
    }

    /// <summary>
    /// Expects FDM.curPTS to already include fishInfo.point. It shows the "+point" popup, waits one
    /// second, then counts the shown score from the old total to the new one. Example: curPTS 150
    /// and point 30 count from 120 to 150 over one second.
    /// </summary>
    async void OnMyPTSAdd(FishingChangeStateEvent fishInfo)
    {
        eventFishingDuelTopArea.text_add_myself.text = $"+{fishInfo.point}";
        eventFishingDuelTopArea.text_add_myself.gameObject.SetActive(true);
        eventFishingDuelTopArea.anim_myself.Play();
        await Awaiters.Seconds(1f);
        int pts = FDM.curPTS - fishInfo.point;
        // The tween drives the local pts, and each update writes it to the label.
        DOTween.To(() => pts, x => pts = x, FDM.curPTS, 1f).OnUpdate(() =>
        {
            eventFishingDuelTopArea.text_point_myself.text = ConvertTools.GetNumberString2(pts);
        });
        SetBar();
    }

    /// <summary>
    /// Maps the player's share of the combined score into the range 0.05 to 0.95, so the bar is
    /// never fully empty or full. Example: 30 against 90 gives 0.25, then 0.05 + 0.25 × 0.9 =
    /// 0.275. When the total is zero, nothing changes.
    /// </summary>
    void SetBar()
    {
        int total = FDM.curPTS + FDM.enermyPTS;
        if (total > 0)
        {
            // Kills any bar tween still running so two quick score events don't tween the bar at
            // once.
            DG.Tweening.DOTween.Kill(doTweenKey);
            float bar_value = (float)FDM.curPTS / total;
            bar_value = 0.05f + bar_value * (0.95f - 0.05f);
            eventFishingDuelTopArea.bar_myself.DOFillAmount(bar_value, 1f).SetId(doTweenKey);
        }
    }

    /// <summary>
    /// Same flow as OnMyPTSAdd for the robot; RobotEndFish adds the points to FDM.enermyPTS before
    /// calling this, so subtracting add gives the starting value.
    /// </summary>
    async void OnEnermyPTSAdd(int add)
    {
        eventFishingDuelTopArea.text_add_enermy.text = $"+{add}";
        eventFishingDuelTopArea.text_add_enermy.gameObject.SetActive(true);
        eventFishingDuelTopArea.anim_enermy.Play();
        await Awaiters.Seconds(1f);
        int pts = FDM.enermyPTS - add;
        DOTween.To(() => pts, x => pts = x, FDM.enermyPTS, 1f).OnUpdate(() =>
        {
            eventFishingDuelTopArea.text_point_enermy.text = ConvertTools.GetNumberString2(pts);
        });
        SetBar();
    }

    /// <summary>
    /// Looks up the item, follows its RedirectID to the fish data, and stops any earlier escape
    /// loop. Quality 4 picks the yellow widget and higher picks the red one; both set the quality
    /// tag sprite and start the escape effect loop. Lower quality uses the plain widget and the
    /// "catching" text.
    /// </summary>
    public void RobotStartFish(int fishItemId)
    {
        Item item = GContext.container.Resolve<Tables>().TbItem.DataMap[fishItemId];
        FishData fishitemData = GContext.container.Resolve<Tables>().TbFishData.GetOrDefault(item.RedirectID);
        StopFishEscape();
        if (fishitemData.Quality >= 4)
        {
            if (fishitemData.Quality > 4)//红
            {
                info = fish_info_red;
            }
            else
            {
                info = fish_info_yellow;
            }
            GContext.container.Resolve<IUIService>().SetImageSprite(icon_tag, $"icon_fish_rate_tag_{fishitemData.Quality}", PanelName);
            playFishEscape = true;
            fishEscapeCoroutine = StartCoroutine(PlayFishEscape());
        }
        else
        {
            info = fish_info;
        }
        text_catching.gameObject.SetActive(fishitemData.Quality < 4);
        catching_fish.gameObject.SetActive(fishitemData.Quality >= 4);
        enermy_progress.Play("enermy_progress_show");
        fish_escape.gameObject.SetActive(false);
    }

    /// <summary>
    /// Repeats until stopped: waits a random time between the two BigFishFireTimeCd values, replays
    /// the firing effect, then waits a further 3 seconds before the next round.
    /// </summary>
    private IEnumerator PlayFishEscape()
    {
        while (playFishEscape)
        {
            var fishTimeArr = FDM.eventSoloConfig.BigFishFireTimeCd;
            var waitTime = UnityEngine.Random.Range(fishTimeArr[0], fishTimeArr[1]);
            yield return new WaitForSeconds(waitTime);
            // Turning the effect off before on makes it restart even if it is still active from
            // the last round.
            fx_firing.SetActive(false);
            fx_firing.SetActive(true);
            yield return new WaitForSeconds(3);
        }
    }

    /// <summary>
    /// Can be called when no loop is running, since it checks the handle before stopping.
    /// </summary>
    private void StopFishEscape()
    {
        playFishEscape = false;
        if (fishEscapeCoroutine != null)
        {
            StopCoroutine(fishEscapeCoroutine);
            fishEscapeCoroutine = null;
        }
        fx_firing.SetActive(false);
    }

    /// <summary>
    /// Hides the robot's catch widgets; info is checked because it is null before any
    /// RobotStartFish.
    /// </summary>
    public void SetNotFish()
    {
        text_catching.gameObject.SetActive(false);
        catching_fish.gameObject.SetActive(false);
        if (info != null)
        {
            info.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A positive point fills the chosen widget with the fish icon, "+point" and localized name,
    /// adds the points to the robot's total and animates them in. Zero or less shows the escape
    /// marker instead. The item lookup happens in both cases.
    /// </summary>
    public void RobotEndFish(int fishItemId, int point)
    {
        StopFishEscape();
        Item item = GContext.container.Resolve<Tables>().TbItem.DataMap[fishItemId];
        if (point > 0)
        {
            if (info != null)
            {
                uiService.SetImageSprite(info.icon_fish, item.Icon);
                info.text_point.text = $"+{point}";
                info.text_fish_name.text = GameCore.LocalizationMgr.GetText(item.Name_l10n_key);
                info.gameObject.SetActive(true);
            }
            FDM.enermyPTS += point;
            OnEnermyPTSAdd(point);
            enermy_progress.Play("enermy_progress_show2");
        }
        else
        {
            fish_escape.gameObject.SetActive(true);
        }
    }

    void StartAutoTimer()
    {
        // Restarts the state from its first frame on every press, so repeated presses replay the
        // animation.
        btn_play_anim.Play("Pressed",-1,0);
    }
    void StopCoroutineTimer()
    {
        btn_play_anim.Play("Normal", -1, 0);
    }

    /// <summary>
    /// Publishes the cast sound and two haptic pulses, then hides the bottom panel only after the
    /// fishing panel has finished opening.
    /// </summary>
    async void OnClickPlay()
    {
        GContext.Publish(new Game.EventFishingSound(SoundType.audio_ui_btn_cast, 0f, false));
        GContext.Publish(new VibrationData(HapticTypes.Selection));
        GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        await UIManager.Instance.ShowUI(UITypes.FishingPanel);
        //隐藏按钮
        SetDownPanel(false);
    }

    public void SetDownPanel(bool value)
    {
        DownPanel.SetActive(value);
    }

    /// <summary>
    /// Above 10 seconds, the time goes in the normal label; otherwise it goes in the red one, and
    /// the other label is cleared. F0 rounds, so 10.4 shows "10s" in normal color and 10.0 shows
    /// "10s" in red.
    /// </summary>
    public void SetTime(TimeSpan timeSpan)
    {
        if (timeSpan.TotalSeconds > 10)
        {
            text_time.text = timeSpan.TotalSeconds.ToString("F0") + "s";
            text_time_red.text = "";
        }
        else
        {
            text_time_red.text = timeSpan.TotalSeconds.ToString("F0") + "s";
            text_time.text = "";
        }
    }

    protected override void OnDestroy()
    {
        // Kills the bar tween tagged with doTweenKey before the panel goes away.
        DG.Tweening.DOTween.Kill(doTweenKey);
        base.OnDestroy();
    }



    /// <summary>
    /// Builds one entry per rod from the table, with lock state, level (one above GetRodLevel),
    /// equipped flag, duel buff flag and skin avatar. Buff rods come first, then the others, and
    /// each group is sorted by Sort. The first unlocked rod in that order lights the red dot only
    /// if it isn't equipped.
    /// </summary>
    void InitRodList()
    {
        Tables tbl = GContext.container.Resolve<Tables>();
        var rodList = tbl.TbRodData.DataList;

        var count = rodList.Count;

        RodData rodData;

        var lst_buff = new List<DuelRodItemData>();
        var lst_nobuff = new List<DuelRodItemData>();


        for (int i = 0; i < count; i++)
        {
            rodData = rodList[i];
            var isLock = playerFishData.NotRod(rodList[i].ID);
            var level = playerFishData.GetRodLevel(rodData.ID);
            var data = new DuelRodItemData()
            {
                config = rodList[i],
                isLock = isLock,
                level = level + 1,
                isEquiped = rodList[i].ID == GContext.container.Resolve<PlayerData>().equipRodID,
                isBuffDuel = playerFishData.GetIsRodBuff(rodData.ID, rodData.Quality),
            };

            var skinID = playerFishData.GetRodSkin(rodList[i].ID);

            // The skin avatar is set only for a positive skin id that exists in the skin table;
            // otherwise avatar keeps its default.
            if (skinID > 0)
            {
                var rodSkinData = tbl.TbRodSkinData.GetOrDefault(skinID);

                if (rodSkinData != null)
                {
                    data.avatar = rodSkinData.Avatar;
                }
            }
            if (data.isBuffDuel)
            {
                lst_buff.Add(data);
                continue;
            }
            lst_nobuff.Add(data);
        }

        lst_nobuff.Sort(Sort);
        lst_buff.Sort(Sort);

        lst_buff.AddRange(lst_nobuff);

        for (int i = 0; i < lst_buff.Count; i++)
        {
            var item = lst_buff[i];
            if (!item.isLock)
            {
                redpoint.SetActive(!item.isEquiped);
                break;
            }
        }
    }

    /// <summary>
    /// Locked rods count as level -1, so any unlocked rod comes before them. Higher level comes
    /// first, and ties go to higher quality. Example: an unlocked level-2 rod comes before a locked
    /// rod of any quality.
    /// </summary>
    private int Sort(DuelRodItemData a, DuelRodItemData b)
    {
        int aLevel = a.isLock ? -1 : a.level;
        int bLevel = b.isLock ? -1 : b.level;
        if (aLevel == bLevel)
        {
            return b.config.Quality.CompareTo(a.config.Quality);
        }
        return bLevel.CompareTo(aLevel);//大号在前
    }

}
