/*
 * Runs a higher-or-lower card minigame. Each deal costs casino tokens equal to the chosen
 * multiplier, shows one card, and asks whether the next card is smaller or larger. SetData builds
 * a fresh deck and first card, and OnClickDeal with StartDeal charges tokens and reveals the guess
 * buttons. SelectPokerB decides the outcome from table probabilities, then picks a second card
 * that fits it. ShowResult either climbs the win ladder through SetVictories and SetNextData or
 * ends the round in Result. Result pays the reward and computes a score that, once the reward
 * panel is closed, feeds the bubble task before SetData starts the next round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using game;
using DG.Tweening;
using GameCore;
using Spine.Unity;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventShowDownPanel : BasePanel
{
    cfg.Tables _tables;
    GameCore.SmallGameData smallGameData;
    Animator animator;
    public Button btn_close;
    /// <summary>
    /// Per-level ladder UI with one entry per TbPokerNumberGamePlay row; index i is level i+1 and
    /// is labelled from DataList[i] in InitPanel.
    /// </summary>
    List<GameObject> selecteds = new List<GameObject>();
    List<TMP_Text> text_beilvs = new List<TMP_Text>();
    List<TMP_Text> text_beilvTimes2s = new List<TMP_Text>();
    List<TMP_Text> text_beilvs_selected = new List<TMP_Text>();
    List<TMP_Text> text_beilvTimes2s_selected = new List<TMP_Text>();
    public Transform title_beilv_max;
    public Transform title_beilv;
    public TMP_Text text_title_beilv;
    TMP_Text text_title_beilv_max;
    TMP_Text text_btn_beilv;
    TMP_Text text_btn_beilv_max;
    CanvasGroup btn_beilvpanel;
    Transform btn_beilvpanel_max_bg;
    Transform btn_beilvpanel_bg;
    TMP_Text text_btn_beilvpanel;
    public TMP_Text text_num;
    public Image icon_extra;
    Animation card;
    Image card1;
    Image card2;
    Image card3;
    Button btn_deal;
    Button btn_beilv;
    Button btn_beilv_max;
    Button btn_smaller;
    Button btn_larger;
    CanvasGroup deal_cnavas;
    CanvasGroup smaller_cnavas;
    CanvasGroup larger_cnavas;
    Animation result_toast;
    GameObject text_lose;
    TMP_Text text_num_result;
    SkeletonGraphic skeletonGraphic;
    Animation target;
    TMP_Text ticked_text_num;
    /// <summary>
    /// Maps the suit digit of a deck code (code % 10) to the letter used in card sprite names, so
    /// suits 0..3 index this array directly.
    /// </summary>
    private string[] pokerColor = new string[] { "c", "b", "a", "d" };
    private string atlas_eventpoker_ = "atlas_eventpoker_";
    EventShowDownRewardPanel eventShowDownRewardPanel;
    public Button btn_reward_close;
    Button btn_questionmark;
    /// <summary>
    /// Tokens spent per deal and the factor applied to gold and poker score; AddMagnification
    /// changes it, and OnClickDeal lowers it when the balance cannot cover it.
    /// </summary>
    int multiple;
    /// <summary>
    /// Remaining deck as codes rank*10+suit, kept in rank order so one position splits lower cards
    /// from higher ones; ranks 2..13 come first and rank 1 is appended last, so here it ranks above
    /// 13.
    /// </summary>
    List<int> allPokerNum = new List<int>();
    /// <summary>
    /// Payout shown for the current round; after each win it is recomputed from GetRewardData times
    /// the level Mag, multiple and SPCard1Multiplier.
    /// </summary>
    int curGlodCount;
    int add;
    float allExtraPoint = 0;
    /// <summary>
    /// Count of ordinary wins this round; it indexes the Weight, WinForBig and WinForSmall arrays
    /// and is compared with allCount to detect a finished ladder, while the big win card leaves it
    /// unchanged.
    /// </summary>
    int curIndex = 0;
    /// <summary>
    /// Ladder levels reached; the next level is DataMap[victoriesNum + 1] and Result pays
    /// DataMap[victoriesNum], while the big win card sets it straight to 7.
    /// </summary>
    int victoriesNum = 0;
    /// <summary>
    /// After SetData or SetNextData, this is the last position the current rank held before its
    /// card was removed, which is now the first position of the next higher rank, or Count when
    /// none remains; SelectPokerB adjusts it further.
    /// </summary>
    int indexA = 0;
    /// <summary>
    /// Position of the current card's suit among the suits its rank had in the deck before removal.
    /// </summary>
    int indexColorA = 0;
    /// <summary>
    /// Cards of the current rank still left in the deck, i.e. its suit count minus the one just
    /// removed.
    /// </summary>
    int countColor = 0;
    /// <summary>
    /// Deck position of the second card; ShowResult draws it and SetNextData removes it.
    /// </summary>
    int indexB = 0;
    /// <summary>
    /// Outcome of the last guess as rolled in SelectPokerB, inverted there when no card fits the
    /// rolled outcome.
    /// </summary>
    bool isWin;
    private List<GameObject> npc_chat = new List<GameObject>();
    Dictionary<int, PokerNumberGamePlay> DataMap;
    List<PokerNumberProb> pokerNumberProbs;
    PokerNumberProb curNumberProb;
    /// <summary>
    /// The running NPC spine sequence; each Play coroutine stops it on entry so only one sequence
    /// drives the skeleton.
    /// </summary>
    Coroutine spineC;
    int allCount;
    int curCollecting;
    Button ad_btn;
    private PlayerData _pd;
    /// <summary>
    /// Set once the x2 card appears in a round; SelectPokerB checks these flags first, so each
    /// special card shows at most once per round, and SetData clears both.
    /// </summary>
    private bool _doGetSpCard1 = false;
    private bool _doGetSpCard2 = false;
    /// <summary>
    /// Gives 2 after the x2 card, else 1, and multiplies every later payout calculation in the
    /// round.
    /// </summary>
    private int SPCard1Multiplier => _doGetSpCard1 ? 2 : 1;
    [SerializeField] private float _Times2AnimationInterval;
    [SerializeField] float _BubbleTaskBarTime = 1f;
    private Image _bubbleTaskBar;
    private Animation _bubbleTaskAnimation;
    private Animation _bonusAnimation;
    private TMP_Text _bubbleTaskTextProgress;
    private TMP_Text _bubbleTaskTime;
    private PokerScoreData _pokerScoreData;
    private RewardItemNew _rewardFlyPanel;
    private RewardItemNew _bubbleTaskTargetReward;
    private Button _btn_bubble_task;
    private Button _btnMask;
    private PlayerItemData _pid;
    private GameObject _bonus;
    /// <summary>
    /// Set by tapping the mask during the bubble reward sequence; UpdateBubbleTask checks it after
    /// each reward and stops presenting the rest.
    /// </summary>
    private bool _doSkip;

    /// <summary>
    /// Resolves services and caches every UI reference by hierarchy path; transform.Find returns
    /// null for a missing path, so a renamed child fails here or at first use. The ladder loop
    /// expects selectedN, text_beilvN and text_beilvNx2 children for each of the allCount table
    /// rows, with N counting from 1.
    /// </summary>
    private void Awake()
    {
        _tables = GContext.container.Resolve<cfg.Tables>();
        smallGameData = GContext.container.Resolve<GameCore.SmallGameData>();
        ticked_text_num = transform.Find("root/btn_deal/btn_1/Ani_Container/icon_ticket/text_num").GetComponent<TMP_Text>();
        animator = GetComponent<Animator>();
        DataMap = _tables.TbPokerNumberGamePlay.DataMap;
        allCount = DataMap.Count;
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        title_beilv_max = transform.Find("root/middle/title/text_title/beilvpanel/bg_beilv_max");
        title_beilv = transform.Find("root/middle/title/text_title/beilvpanel/bg_beilv");
        text_title_beilv_max = transform.Find("root/middle/title/text_title/beilvpanel/bg_beilv_max/text_beilv").GetComponent<TMP_Text>();
        text_title_beilv = transform.Find("root/middle/title/text_title/beilvpanel/bg_beilv/text_beilv").GetComponent<TMP_Text>();
        btn_beilv = transform.Find("root/btn_deal/btn_1/Ani_Container/beilv").GetComponent<Button>();
        text_btn_beilv = transform.Find("root/btn_deal/btn_1/Ani_Container/beilv/text_beilv").GetComponent<TMP_Text>();
        btn_beilv_max = transform.Find("root/btn_deal/btn_1/Ani_Container/beilv_max").GetComponent<Button>();
        text_btn_beilv_max = transform.Find("root/btn_deal/btn_1/Ani_Container/beilv_max/text_beilv").GetComponent<TMP_Text>();
        btn_beilvpanel = transform.Find("root/btn_deal/btn_1/Ani_Container/beilvpanel").GetComponent<CanvasGroup>();
        btn_beilvpanel_max_bg = transform.Find("root/btn_deal/btn_1/Ani_Container/beilvpanel/bg_beilv_max");
        btn_beilvpanel_bg = transform.Find("root/btn_deal/btn_1/Ani_Container/beilvpanel/bg_beilv");
        text_btn_beilvpanel = transform.Find("root/btn_deal/btn_1/Ani_Container/beilvpanel/bg_beilv/text_beilv").GetComponent<TMP_Text>();
        target = transform.Find("root/middle/title/target").GetComponent<Animation>();
        for (int i = 1; i <= allCount; i++)
        {
            selecteds.Add(transform.Find("root/middle/title/target/selected" + i).gameObject);
            text_beilvs.Add(transform.Find("root/middle/title/target/text_beilv" + i).GetComponent<TMP_Text>());            
            text_beilvTimes2s.Add(transform.Find("root/middle/title/target/text_beilv" + i + "x2").GetComponent<TMP_Text>());
            text_beilvs_selected.Add(transform.Find("root/middle/title/target/selected" + i + "/text_beilv" + i).GetComponent<TMP_Text>());
            text_beilvTimes2s_selected.Add(transform.Find("root/middle/title/target/selected" + i + "/text_beilv" + i + "x2").GetComponent<TMP_Text>());
        }
        text_num = transform.Find("root/middle/title/target/text_num").GetComponent<TMP_Text>();
        card = transform.Find("root/middle/card").GetComponent<Animation>();
        card1 = transform.Find("root/middle/card/card1").GetComponent<Image>();
        card2 = transform.Find("root/middle/card/card2").GetComponent<Image>();
        card3 = transform.Find("root/middle/card/card3").GetComponent<Image>();
        btn_deal = transform.Find("root/btn_deal/btn_1").GetComponent<Button>();
        btn_smaller = transform.Find("root/btn_smaller/btn_2").GetComponent<Button>();
        btn_larger = transform.Find("root/btn_larger/btn_3").GetComponent<Button>();
        deal_cnavas = transform.Find("root/btn_deal").GetComponent<CanvasGroup>();
        smaller_cnavas = transform.Find("root/btn_smaller").GetComponent<CanvasGroup>();
        larger_cnavas = transform.Find("root/btn_larger").GetComponent<CanvasGroup>();
        result_toast = transform.Find("root/result_toast").GetComponent<Animation>();
        text_lose = transform.Find("root/result_toast/text_lose").gameObject;
        text_num_result = transform.Find("root/result_toast/text_num").GetComponent<TMP_Text>();
        skeletonGraphic = transform.Find("root/middle/npc/mask/spine").GetComponent<SkeletonGraphic>();
        // Collects the six chat bubbles text_info1..text_info6 that ShowChat indexes.
        for (int i = 1; i < 7; i++)
        {
            npc_chat.Add(transform.Find("root/middle/npc_chat/text_info" + i).gameObject);
        }
        ad_btn = transform.Find("root/btn_deal/btn_advert").GetComponent<Button>();
        btn_questionmark = transform.Find("root/btn_questionmark").GetComponent<Button>();

        eventShowDownRewardPanel = transform.Find("root/RewardPanel").GetComponent<EventShowDownRewardPanel>();
        btn_reward_close = transform.Find("root/RewardPanel/root_success/reward/btn_play/btn_green").GetComponent<Button>();


        _pokerScoreData = GContext.container.Resolve<PokerScoreData>();
        _bubbleTaskBar = transform.Find("root/middle/btn_bubble_task/bg_bar/bar").GetComponent<Image>();
        _bubbleTaskAnimation = transform.Find("root/middle/btn_bubble_task").GetComponent<Animation>();
        _bubbleTaskTextProgress = transform.Find("root/middle/btn_bubble_task/text_progress").GetComponent<TMP_Text>();
        _rewardFlyPanel = transform.Find("root/RewardFlyPanel/reward/").GetComponent<RewardItemNew>();

        _btn_bubble_task = transform.Find("root/middle/btn_bubble_task").GetComponent<Button>();
        _bubbleTaskTargetReward = transform.Find("root/middle/btn_bubble_task/btn_reward").GetComponent<RewardItemNew>();
        _pid = GContext.container.Resolve<PlayerItemData>();
        _bubbleTaskTime = transform.Find("root/middle/btn_bubble_task/text_time").GetComponent<TMP_Text>();

        _bonus = transform.Find("root/RewardPanel/root_success/reward/bonus").gameObject;
        _btnMask = transform.Find("root/btn_mask").GetComponent<Button>();
    }

    /// <summary>
    /// Wires buttons and subscriptions, takes the current multiplier, and prepares the first round
    /// with SetData while the animator is frozen at speed 0; Show resumes it after half a second.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // Refreshes the ticket count when a resource event with type 2 and subtype 5 or 11
        // arrives; the subscription is disposed with the panel's disposables.
        GContext.OnEvent<ResAddEvent>().Where(x => x.Type == 2 && (x.SubType == 5 || x.SubType == 11)).Subscribe(x => AddAnim()).AddTo(disposables);
        btn_close.onClick.AddListener(OnClickClose);
        btn_deal.onClick.AddListener(OnClickDeal);
        btn_beilv.onClick.AddListener(AddMagnification);
        btn_beilv_max.onClick.AddListener(AddMagnification);
        smallGameData.GetPokerMag();
        multiple = smallGameData.GetMag();
        int random = UnityEngine.Random.Range(0, 2);
        ShowChat(random);
        SetData();
        animator.speed = 0f;
        StartCoroutine(Show());
        btn_questionmark.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.EventShowdownInfoPopupPanel);
        });

        _btn_bubble_task.onClick.AddListener(async () => await OnClickBtnBubbleTask());
        _rewardFlyPanel.gameObject.SetActive(false);
        btn_smaller.onClick.AddListener(SelectMin);
        btn_larger.onClick.AddListener(SelectBig);
        // The bonus marker stays visible only while a bubble task remains unfinished.
        _bonus.SetActive(!_pokerScoreData.IsAllTaskFinished);

        _btnMask.onClick.AddListener(() => _doSkip = true);
        _btnMask.gameObject.SetActive(false);

        // EventPokerDebug scores go through the same UpdateBubbleTask path as real round scores;
        // the subscription lives as long as this component.
        GContext.OnEvent<EventPokerDebug>().Subscribe(e => UpdateBubbleTask(e.Score)).AddTo(this);
    }

    /// <summary>
    /// Runs the idle-variation timer every frame.
    /// </summary>
    private void Update()
    {
        ChangeNPCIdleAnimation();
    }

    /// <summary>
    /// Hides every chat bubble and shows the one at random; callers pass 0..1 at start and 2..3
    /// after each round, so the index must stay below npc_chat.Count.
    /// </summary>
    private void ShowChat(int random)
    {
        for (int i = 0; i < npc_chat.Count; i++)
        {
            npc_chat[i].SetActive(false);
        }
        npc_chat[random].SetActive(true);
    }

    /// <summary>
    /// Analytics values for one round, filled by SelectPokerB, Result and UpdateBubbleTask, then
    /// sent and reset in OnClickCloseReward; -1 and 0 mean not set.
    /// </summary>
    private int _EVGold = -1;
    private int _EVRawGold = -1;
    private int _EVTimes2TriggerTurn = 0;
    private int _EVBigWinTriggerTurn = 0;
    private int _EVPokerScore = 0;
    private string _EVRewardDropList = default;
    private int _EVRewardHook = -1;
    /// <summary>
    /// Runs when the reward panel button is pressed. Result adds a listener every round, so
    /// removing them first keeps one press from running this chain more than once. The mask stays
    /// up while the bonus fly and bubble progress play, and UpdateBubbleTask finishes before the
    /// event so its drop list and hook count are included. SetData then deals the next round's
    /// first card.
    /// </summary>
    private async Task OnClickCloseReward(int score)
    {
        btn_reward_close.onClick.RemoveAllListeners();
        _doSkip = false;
        _btnMask.gameObject.SetActive(true);
        await PlayBonusAnimation(score);
        await UpdateBubbleTask(score);
        using(var evt = GEvent.GameEvent("poker_event"))
        {
            evt.AddContent("fish_multiple", multiple)
            .AddContent("win_times", curIndex)
            .AddContent("reward_cash", _EVGold)
            .AddContent("reward_cash_origin", _EVRawGold)
            .AddContent("x2_card", _EVTimes2TriggerTurn)
            .AddContent("bigwin_card", _EVBigWinTriggerTurn)
            .AddContent("win_points", _EVPokerScore)
            .AddContent("points_reward_drop_list", _EVRewardDropList)
            .AddContent("reward_hook", _EVRewardHook);
        }
        int random = UnityEngine.Random.Range(2, 4);
        ShowChat(random);
        SetData();
        spineC = StartCoroutine(PlayEnter());
        // Clears the round's analytics after sending so they do not carry into the next round;
        // _EVRewardHook is reassigned by UpdateBubbleTask whenever a task is active.
        _EVGold = -1;
        _EVRawGold = -1;
        _EVTimes2TriggerTurn = 0;
        _EVBigWinTriggerTurn = 0;
        _EVPokerScore = 0;
        _EVRewardDropList = "";
    }

    /// <summary>
    /// Leaves the minigame by publishing an unload request toward FishingAct.
    /// </summary>
    private void OnClickClose()
    {
        GContext.Publish(new game.UnloadActToNextAct("FishingAct", null,0.5f));
    }

    /// <summary>
    /// Holds the frozen animator for half a second before letting it run, then starts the NPC
    /// entry.
    /// </summary>
    IEnumerator Show() {
        yield return new WaitForSeconds(0.5f);
        animator.speed = 1f;
        spineC = StartCoroutine(PlayEnter());
    }

    /// <summary>
    /// 初始化气泡任务
    /// </summary>
    private void InitiBubbleTask()
    {
        // TaskID 0 means every task is done, so the final reward shows as received with a full
        // bar. Otherwise it shows progress, e.g. Score 30 of TaskTarget 120 reads "30/120" with
        // fill 0.25.
        if (_pokerScoreData.TaskID == 0)
        {
            _bubbleTaskTargetReward.transform.Find("icon").gameObject.SetActive(true);
            _bubbleTaskTargetReward.transform.Find("text_num").gameObject.SetActive(true);
            _bubbleTaskTargetReward.SetData(_pid.GetItemDataByDropId(_pokerScoreData.AwardDropID)[0],false);
            _bubbleTaskTargetReward.transform.Find("received").gameObject.SetActive(true);
            _bubbleTaskTextProgress.text = LocalizationMgr.GetText("UI_FishingPanel_101007");
            _bubbleTaskBar.fillAmount = 1f;
        }
        else
        {
            _bubbleTaskTargetReward.SetData(_pid.GetItemDataByDropId(_tables.TbPokerPointReward.DataMap[_pokerScoreData.TaskID].DropID)[0], false);
            _bubbleTaskTextProgress.text = _pokerScoreData.Score.ToString() + "/" + _pokerScoreData.TaskTarget.ToString();
            _bubbleTaskBar.fillAmount = (float)_pokerScoreData.Score / (float)_pokerScoreData.TaskTarget;
        }

        // Shows time left until the event end and refreshes it every second; InitPanel calls this
        // each round, so the old timer is disposed first to keep a single subscription.
        var dtEnd = smallGameData.GetEndTime();
        var ts    = dtEnd - ZZTimeHelper.UtcNow().UtcNowOffset();
        _bubbleTaskTime.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(ts));

        _timer?.Dispose();
        _timer = Observable.Interval(TimeSpan.FromSeconds(1))
                 .Subscribe(_ => {
                     var tick = dtEnd - ZZTimeHelper.UtcNow().UtcNowOffset();
                     _bubbleTaskTime.text =
                         LocalizationMgr.GetFormatTextValue("UI_COMMON_end",
                                                              ConvertTools.ConvertTime2(tick));

                     // Once the countdown reaches zero, the panel and its popups are destroyed and
                     // the game leaves for fishing.
                     if (tick.TotalSeconds <= 0)
                         TerminatePoker();
                 });
    }

    /// <summary>
    /// Destroys this panel and the three related popups, then publishes the same exit as the close
    /// button.
    /// </summary>
    private void TerminatePoker()
    {
        UIManager.Instance.DestroyUI(UITypes.EventShowDownPanel);
        UIManager.Instance.DestroyUI(UITypes.EventShowdownInfoPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.EventShowDownPopupPanel);
        UIManager.Instance.DestroyUI(UITypes.EventShowDownRewardPopupPanel);
        OnClickClose();
    }

    /// <summary>
    /// Countdown subscription, disposed on each re-init and in OnDisable.
    /// </summary>
    IDisposable _timer;

    /// <summary>
    /// 更新气泡任务积分并发放达成奖励
    /// </summary>
    private async Task UpdateBubbleTask(int score2Add)
    {
        // Adds the round score to the bubble task, grants every reward the new total reaches, and
        // animates each in turn; with TaskID 0 nothing is left to earn, so it only drops the mask
        // that OnClickCloseReward raised.
        if (_pokerScoreData.TaskID == 0)
        {
            _btnMask.gameObject.SetActive(false);
            return;
        }
        var startScore = _pokerScoreData.Score;
        var rewardDropList = new List<int>();
        var targetScoreList = new List<int>();

        _pokerScoreData.Score += score2Add;
        _EVRewardDropList = "";
        // Carries overflow into later tasks: Score 80 of 100 plus 150 makes 230, one reward leaves
        // 130, and a next target of 120 gives a second reward leaving 10. UpdatePokerScoreTask
        // advances TaskID and TaskTarget and ends the loop by setting TaskID to 0.
        while (_pokerScoreData.TaskID != 0 && _pokerScoreData.Score >= _pokerScoreData.TaskTarget)
        {
            _EVRewardDropList += _tables.TbPokerPointReward.DataMap[_pokerScoreData.TaskID].DropID + ",";
            rewardDropList.Add(_pokerScoreData.AwardDropID);
            targetScoreList.Add(_pokerScoreData.TaskTarget);
            _pokerScoreData.Score -= _pokerScoreData.TaskTarget;
            _pokerScoreData.UpdatePokerScoreTask();
        }
        // Progress is saved before any animation, so skipping or leaving mid-sequence keeps it.
        _pokerScoreData.SaveData();
        // Sums the count of item 1001 across all granted rewards for analytics.
        _EVRewardHook = 0;
        var itemDataList = new List<ItemData>();
        foreach(var dropId in rewardDropList)
            itemDataList.AddRange(_pid.GetItemDataByDropId(dropId));
        foreach(var item in itemDataList)
            if (item.id == 1001)
                _EVRewardHook += (int)item.count;
        // All rewards are granted here at once; the loop below only presents them.
        _pid.AddItemByDropList(rewardDropList);
        // Each step fills the bar and counts the label up to that task's target, then waits the
        // fill time plus about 833 ms (1000/1.2) and another 100 ms before resetting to 0, so only
        // the first step starts from the old score.
        for (var i = 0 ; i < rewardDropList.Count ; ++i)
        {
            _bubbleTaskTargetReward.SetData(_pid.GetItemDataByDropId(rewardDropList[i])[0], true);
            _bubbleTaskBar.DOFillAmount(1f, _BubbleTaskBarTime);
            DOTween.To(() => startScore , (x) => startScore = x , targetScoreList[i] , _BubbleTaskBarTime)
                .OnUpdate(() => _bubbleTaskTextProgress.text = $"{startScore}/{targetScoreList[i]}")
                .OnComplete(() => _btn_bubble_task.gameObject.GetComponent<Animation>().Play("bubble_task"));
            await Task.Delay((int)(_BubbleTaskBarTime * 1000 + 1000 / 1.2f));
            await Task.Delay(100);
            _bubbleTaskBar.fillAmount = 0;
            startScore = 0;
            _bonus.SetActive(!_pokerScoreData.IsAllTaskFinished);
            // A mask tap ends the per-reward presentation early; the rewards were already granted
            // above.
            if (_doSkip)
                break;
        }
        // After the sequence, the icon shows the next task's reward, or the last one when all
        // tasks are done.
        _bubbleTaskTargetReward.SetData(_pid.GetItemDataByDropId(_pokerScoreData.AwardDropID)[0], true);
        GContext.Publish(new game.ShowData());
        // Final state is either the completed look or a tween from 0 (or the old score when
        // nothing was reached) to the leftover score.
        if (_pokerScoreData.TaskID == 0)
        {
            _bubbleTaskTargetReward.transform.Find("icon").gameObject.SetActive(true);
            _bubbleTaskTargetReward.transform.Find("text_num").gameObject.SetActive(true);
            _bubbleTaskTargetReward.transform.Find("received").gameObject.SetActive(true);
            _bubbleTaskTextProgress.text = LocalizationMgr.GetText("UI_FishingPanel_101007");
            _bubbleTaskBar.fillAmount = 1f;
        }
        else
        {
            _bubbleTaskBar.DOFillAmount(_pokerScoreData.Score / (float)_pokerScoreData.TaskTarget, _BubbleTaskBarTime);
            DOTween.To(() => startScore, (x) => startScore = x, _pokerScoreData.Score, _BubbleTaskBarTime)
                .OnUpdate(() => _bubbleTaskTextProgress.text =
                               $"{startScore}/{_pokerScoreData.TaskTarget}");
            await Task.Delay((int)(_BubbleTaskBarTime * 1000));
        }
        _btnMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the board for a new round: ladder labels from DataList show Mag and Mag*2, only the
    /// deal button is visible and clickable, the guess buttons are transparent and pass clicks
    /// through, and the toast and cards are hidden.
    /// </summary>
    void InitPanel()
    {
        ShowMag();
        for (int i = 0; i < allCount; i++)
        {
            selecteds[i].SetActive(false);
            text_beilvs[i].text = _tables.TbPokerNumberGamePlay.DataList[i].Mag + "";
            text_beilvTimes2s[i].text = (_tables.TbPokerNumberGamePlay.DataList[i].Mag * 2)  + "";
            text_beilvs_selected[i].text = "x" + _tables.TbPokerNumberGamePlay.DataList[i].Mag;
            text_beilvTimes2s_selected[i].text = "x" + (_tables.TbPokerNumberGamePlay.DataList[i].Mag * 2);
        }
        btn_close.enabled = true;
        deal_cnavas.alpha = 1f;
        deal_cnavas.blocksRaycasts = true;
        smaller_cnavas.alpha = 0f;
        smaller_cnavas.blocksRaycasts = false;
        larger_cnavas.alpha = 0f;
        larger_cnavas.blocksRaycasts = false;
        result_toast.gameObject.SetActive(false);
        card.gameObject.SetActive(false);

        InitiBubbleTask();
    }

    /// <summary>
    /// Starts a round by rebuilding the deck and probability list, resetting counters and the
    /// panel, then drawing the first rank by weight. For example, weights 10, 30 and 60 sum to 100,
    /// and a roll of 35 passes 10 and stops at the second row, where the running total 40 exceeds
    /// 35.
    /// </summary>
    public void SetData()
    {
        for (int i = 0; i < allCount; i++)
        {
            selecteds[i].SetActive(false);
            // 重置倍率文本
            text_beilvs[i].gameObject.SetActive(true);
            text_beilvTimes2s[i].gameObject.SetActive(false);
        }
        pokerNumberProbs = new List<PokerNumberProb>(_tables.TbPokerNumberProb.DataList);
        allPokerNum.Clear();
        // Builds 52 codes: ranks 2..13 by suits 0..3 give 20..133, then rank 1 gives 10..13 at the
        // end, so position order is rank order.
        for (int i = 2; i < 14; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                allPokerNum.Add(i * 10 + j);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            allPokerNum.Add(10 + i);
        }
        ticked_text_num.text = ConvertTools.GetNumberString2(smallGameData.GetCasinoToken());
        victoriesNum = 0;
        curIndex = 0;
        InitPanel();
        int num = 0;
        int sum = 0;
        for (int i = 0; i < pokerNumberProbs.Count; i++)
        {
            sum += pokerNumberProbs[i].Weight[curIndex];
        }
        int random = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < pokerNumberProbs.Count; i++)
        {
            num += pokerNumberProbs[i].Weight[curIndex];
            if (random < num)
            {
                curNumberProb = pokerNumberProbs[i];
                break;
            }
        }
        // Finds all suits of the drawn rank, leaving indexA at the last one; rank 5 sits at
        // positions 12..15, so indexA is 15, and after one card is removed position 15 holds the
        // first rank 6 card.
        int number = curNumberProb.ID;
        List<int> colors = new List<int>();
        for (int i = 0; i < allPokerNum.Count; i++)
        {
            if ((allPokerNum[i] / 10) == number)
            {
                indexA = i;
                colors.Add(allPokerNum[i] % 10);
            }
        }
        countColor = colors.Count;
        indexColorA = UnityEngine.Random.Range(0, countColor);
        countColor--;
        int colorA = colors[indexColorA];
        // Removes by value with indexColorA as the suit; on the full deck the colors list is
        // 0,1,2,3, so indexColorA equals colorA.
        allPokerNum.Remove(number * 10 + indexColorA);
        // A rank whose last card was just drawn can no longer come up, so its probability row is
        // dropped.
        if (colors.Count == 1)
        {
            pokerNumberProbs.Remove(curNumberProb);
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(card1, $"{atlas_eventpoker_}{pokerColor[colorA]}_{curNumberProb.ID}", PanelName);
        _doGetSpCard1 = false;
        _doGetSpCard2 = false;
    }

    /// <summary>
    /// Turns the second card into the next first card. It recomputes indexA, indexColorA and
    /// countColor for its rank as SetData does, removes it by position indexB, and swaps card1
    /// after the change animation; SelectPokerB already set curNumberProb to this rank.
    /// </summary>
    void SetNextData()
    {
        int a = allPokerNum[indexB];
        int number = a / 10;
        int colorB = a % 10;
        List<int> colors = new List<int>();
        for (int i = 0; i < allPokerNum.Count; i++)
        {
            if ((allPokerNum[i] / 10) == number)
            {
                indexA  = i;
                colors.Add(allPokerNum[i] % 10);
            }
        }
        countColor = colors.Count;
        indexColorA = colors.IndexOf(colorB);
        countColor--;
        allPokerNum.RemoveAt(indexB);
        if (colors.Count == 1)
        {
            pokerNumberProbs.Remove(curNumberProb);
        }
        StartCoroutine(OnOutDeal(colorB));
    }

    /// <summary>
    /// Resolves a smaller/larger guess. Both special cards are rolled first with the next level's
    /// probabilities; a hit skips the guess, so the x2 card lets the player guess again and the big
    /// win ends the round. Otherwise the win chance comes from the current rank's row at curIndex.
    /// </summary>
    void SelectPokerB(bool big)
    {
        smaller_cnavas.blocksRaycasts = false;
        larger_cnavas.blocksRaycasts = false;
        float random = UnityEngine.Random.value;
        if(!_doGetSpCard1 && (random < DataMap[victoriesNum + 1].SpCard1Prob))
        {
            _doGetSpCard1 = true;
            _EVTimes2TriggerTurn = victoriesNum + 1;
            GContext.container.Resolve<IUIService>().SetImageSprite(card3, atlas_eventpoker_ + "x2", panelName);
            StartCoroutine(ShowResult(1));
            return;
        }
        random = UnityEngine.Random.value;
        if(!_doGetSpCard2 && (random < DataMap[victoriesNum + 1].SpCard2Prob))
        {
            _doGetSpCard2 = true;
            _EVBigWinTriggerTurn = victoriesNum + 1;
            GContext.container.Resolve<IUIService>().SetImageSprite(card3, atlas_eventpoker_ + "big_win", panelName);
            StartCoroutine(ShowResult(2));
            return;
        }
        float probability = big ? curNumberProb.WinForBig[curIndex] : curNumberProb.WinForSmall[curIndex];
        random = UnityEngine.Random.value;
        // The 0.0001 margins make a stored 0 never win and a stored 1 always win, since
        // Random.value can return exactly 1.
        isWin = (probability > 0.0001) && (random < probability + 0.0001f);
        // A card above the first is needed when the player guessed larger and won or guessed
        // smaller and lost; the else branch handles the opposite case.
        if ((big && isWin) || (!big && !isWin))
        {
            // Positions from indexA to the end hold only higher ranks, so this range yields a
            // strictly higher card.
            if (indexA < allPokerNum.Count)
            {
                indexB = UnityEngine.Random.Range(indexA , allPokerNum.Count);
            }
            else if (indexColorA < countColor)
            {
                // No higher card remains, so the range start moves back by countColor minus
                // indexColorA, into the current rank's own positions.
                indexA = indexA - countColor + indexColorA;
                indexB = UnityEngine.Random.Range(indexA , allPokerNum.Count);
            }
            else
            {
                // No position fits, so any card is drawn and isWin is inverted.
                indexB = UnityEngine.Random.Range(0, allPokerNum.Count);
                isWin = !isWin;
            }
        }
        else
        {
            // Moving back by countColor gives the current rank's first position after removal,
            // e.g. 15-3 = 12 in the rank 5 example, so 0..11 are strictly lower ranks.
            indexA -= countColor;
            if (indexA > 0)
            {
                indexB = UnityEngine.Random.Range(0, indexA);
            }
            else if (indexColorA > 0)
            {
                // No lower rank remains, so the range end moves up by indexColorA into the current
                // rank.
                indexA += indexColorA;
                indexB = UnityEngine.Random.Range(0, indexA);
            }
            else
            {
                indexB = UnityEngine.Random.Range(0, allPokerNum.Count);
                isWin = !isWin;
            }
        }
        // The second card's rank selects the probability row that the next turn and SetNextData
        // use.
        int number = allPokerNum[indexB] / 10;
        for (int i = 0; i < pokerNumberProbs.Count; i++)
        {
            if (pokerNumberProbs[i].ID == number)
            {
                curNumberProb = pokerNumberProbs[i];
                break;
            }
        }
        StartCoroutine(ShowResult());
    }

    /// <summary>
    /// Blocks guesses during the one-second card_change animation, then re-enables them and shows
    /// the new first card with the suit digit passed in.
    /// </summary>
    IEnumerator OnOutDeal (int colorA)
    {
        smaller_cnavas.blocksRaycasts = false;
        larger_cnavas.blocksRaycasts = false;
        card.Play("card_change");
        yield return new WaitForSeconds(1f);
        smaller_cnavas.blocksRaycasts = true;
        larger_cnavas.blocksRaycasts = true;
        GContext.container.Resolve<IUIService>().SetImageSprite(card1, $"{atlas_eventpoker_}{pokerColor[colorA]}_{curNumberProb.ID}", PanelName);
    }

    /// <summary>
    /// When the multiplier exceeds the token balance, no tokens are taken: multiple is lowered via
    /// GetCurMaxTurntableMag and a toast appears, so the player has to press again. Otherwise
    /// multiple tokens are spent and the deal starts.
    /// </summary>
    void OnClickDeal()
    {      
        if (multiple > smallGameData.GetCasinoToken())
        {
            multiple = smallGameData.GetCurMaxTurntableMag(multiple);
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_21"));
            ShowMag();
            return;
        }
        smallGameData.AddCasinoToken(-multiple);
        smallGameData.GetPokerMag();
        ticked_text_num.text = ConvertTools.GetNumberString2(smallGameData.GetCasinoToken());
        StartCoroutine(StartDeal());
    }

    /// <summary>
    /// Hides the deal button and disables close for the round. With multiple above 1, the gold
    /// counter counts from the base reward to base times multiple, e.g. 50 to 150 over 1 s for
    /// multiple 3. Guess buttons become usable only 1.1 s after the cards appear.
    /// </summary>
    IEnumerator StartDeal()
    {
        btn_close.enabled = false;
        deal_cnavas.alpha = 0f;
        deal_cnavas.blocksRaycasts = false;
        if (multiple > 1)
        {
            animator.Play("EventShowDown_show3", -1, 0);
            yield return new WaitForSeconds(1.5f);
            int curGlod = (int)smallGameData.GetRewardData();
            curGlodCount = (int)smallGameData.GetRewardData() * multiple;
            DOTween.To(() => curGlod, x => curGlod = x, curGlodCount, 1f)
            .OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString(curGlod);
            });
        }
        else
        {
            animator.Play("EventShowDown_show2", -1, 0);
            yield return new WaitForSeconds(1f);
        }
        spineC = StartCoroutine(PlayChoose());
        card.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.1f);
        smaller_cnavas.alpha = 1f;
        larger_cnavas.alpha = 1f;
        smaller_cnavas.blocksRaycasts = true;
        larger_cnavas.blocksRaycasts = true;
    }

    /// <summary>
    /// The idle timer runs only while Idle01 loops; every NPC_AnimationIdleGap seconds there is an
    /// NPC_AnimationIdleChangeChance roll for Idle02, and subtracting the gap instead of zeroing
    /// keeps leftover time.
    /// </summary>
    private bool _isNPCAnimationIdle = false;
    private float _NPC_AnimationCountDown = 0;
    [SerializeField] private float NPC_AnimationIdleGap = 5.2f;
    [SerializeField] private float NPC_AnimationIdleChangeChance = 0.15f;
    [SerializeField] private float NPC_AnimationIdle20Duration = 2.03f;
    private void ChangeNPCIdleAnimation()
    {
        if (!_isNPCAnimationIdle) return;
        _NPC_AnimationCountDown += Time.deltaTime;
        if(_NPC_AnimationCountDown < NPC_AnimationIdleGap) return;
        _NPC_AnimationCountDown -= NPC_AnimationIdleGap;
        if (UnityEngine.Random.value >= NPC_AnimationIdleChangeChance) return;
        spineC = StartCoroutine(  PlayIdle2());
    }
    /// <summary>
    /// Every Play coroutine follows this pattern. StartCoroutine runs the body up to its first
    /// yield before returning, so spineC here still names the previous sequence, which is the one
    /// stopped; the caller then stores the new one. Clearing the flag keeps the idle timer from
    /// interrupting until Idle01 loops again after the clip's duration.
    /// </summary>
    private IEnumerator PlayIdle2()
    {
        _isNPCAnimationIdle = false;
        if (spineC != null) StopCoroutine(spineC);
        PlaySpine("Idle02");
        var length = skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration;
        yield return Awaiters.Seconds(length);
        PlaySpine("Idle01", true);
        _isNPCAnimationIdle = true;
    }
    IEnumerator PlayChoose()
    {
        _isNPCAnimationIdle = false;
        if (spineC != null) StopCoroutine(spineC);
        PlaySpine("Choose01");
        var length = skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration;
        yield return Awaiters.Seconds(length);
        PlaySpine("Idle01", true);
        _isNPCAnimationIdle = true;
    }

    IEnumerator PlayEnter()
    {
        _isNPCAnimationIdle = false;
        if (spineC != null) StopCoroutine(spineC);
        PlaySpine("Enter01");
        var length = skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration;
        yield return Awaiters.Seconds(length);
        PlaySpine("Idle01", true);
        _isNPCAnimationIdle = true;
    }

    /// <summary>
    /// Range(1, 3) excludes its maximum, so this picks Celebrate01 or Celebrate02 with sound 1 or
    /// 2; PlayFail uses sound 3.
    /// </summary>
    IEnumerator PlayCelebrate()
    {
        _isNPCAnimationIdle = false;
        if (spineC != null) StopCoroutine(spineC);
        int random = UnityEngine.Random.Range(1, 3);
        PlaySpine("Celebrate0" + random);
        PlaySpineSound(random);
        var length = skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration;
        yield return Awaiters.Seconds(length);
        PlaySpine("Idle01", true);
        _isNPCAnimationIdle = true;
    }

    IEnumerator PlayFail()
    {
        _isNPCAnimationIdle = false;
        if (spineC != null) StopCoroutine(spineC);
        PlaySpine("Fail01");
        PlaySpineSound(3);
        var length = skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration;
        yield return Awaiters.Seconds(length);
        PlaySpine("Idle01", true);
        _isNPCAnimationIdle = true;
    }

    /// <summary>
    /// Builds the clip name with a single 0 prefix, so only one-digit indices match the pattern.
    /// </summary>
    private void PlaySpineSound(int index)
    {
        GContext.Publish(new Game.EventUISound($"audio_ui_showdown_npc_0{index}", 0));
    }
    private void FishSettle()
    {
        var globalStats = GContext.container.Resolve<PlayerFishData>();
        (float minRodMulti, float maxRodExtra) = globalStats.GetRodEnhanceStats();
        allExtraPoint += maxRodExtra;
    }

    /// <summary>
    /// smallGameData decides the next multiplier; the popup then shows it briefly.
    /// </summary>
    void AddMagnification()
    {
        multiple = smallGameData.AddMagnification();
        SetShowMagnification();
    }

    void SetShowMagnification()
    {
        ShowMag();
        btn_beilvpanel.gameObject.SetActive(true);
        btn_beilvpanel.alpha = 1f;
        // Stops a running fade so repeated taps restart the 1 s hold and 2 s fade from full
        // opacity.
        btn_beilvpanel.DOKill();
        btn_beilvpanel.DOFade(0, 2f).SetDelay(1f);
    }

    /// <summary>
    /// Sets curGlodCount to base times multiple while text_num still shows the unmultiplied base;
    /// StartDeal later animates the multiplied value. Title badges appear only when multiple is
    /// above 1, styled by IsMaxMagnification.
    /// </summary>
    void ShowMag()
    {
        curGlodCount = (int)smallGameData.GetRewardData() * multiple;
        text_num.text = ConvertTools.GetNumberString((int)smallGameData.GetRewardData());
        text_btn_beilv.text = "x" + multiple;
        text_btn_beilv_max.text = "x" + multiple;
        text_title_beilv.text = "x" + multiple;
        text_title_beilv_max.text = "x" + multiple;
        text_btn_beilvpanel.text = "x" + multiple;
        title_beilv_max.gameObject.SetActive(smallGameData.IsMaxMagnification() && multiple > 1);
        title_beilv.gameObject.SetActive(!smallGameData.IsMaxMagnification() && multiple > 1);
        btn_beilv.gameObject.SetActive(!smallGameData.IsMaxMagnification());
        btn_beilv_max.gameObject.SetActive(smallGameData.IsMaxMagnification());
        btn_beilvpanel_max_bg.gameObject.SetActive(smallGameData.IsMaxMagnification());
        btn_beilvpanel_bg.gameObject.SetActive(!smallGameData.IsMaxMagnification());
    }

    void SelectBig()
    {
        SelectPokerB(true);
    }

    void SelectMin()
    {
        SelectPokerB(false);
    }

    /// <summary>
    /// Plays the outcome chosen in SelectPokerB: spcard 1 is the x2 card, 2 the big win card and 0
    /// a normal reveal, with guess buttons blocked until a branch re-enables them.
    /// </summary>
    IEnumerator ShowResult(int spcard = 0)
    {
        smaller_cnavas.blocksRaycasts = false;
        larger_cnavas.blocksRaycasts = false;
        if(spcard == 1)
        {
            //出特殊卡牌 变2倍奖金
            card.Play("card_event");
            // Waits 58/24 s, about 2.42 s, for card_event to play.
            yield return new WaitForSeconds(58f / 24f);
            // The x2 card doubles the current payout at once, e.g. 300 to 600, and later wins
            // include SPCard1Multiplier; the buttons come back because the same first card is
            // guessed again.
            int getGoldCount = curGlodCount;
            curGlodCount *= 2;
            DOTween.To(() => getGoldCount, x => getGoldCount = x, curGlodCount, 1f)
            .OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString(getGoldCount);
            });
            target.Play("EventShowDownPanel_target_on_3");
            yield return new WaitForSeconds(1.85f);
            smaller_cnavas.blocksRaycasts = true;
            larger_cnavas.blocksRaycasts = true;
            yield break;
        }
        if(spcard == 2)
        {
            card.Play("card_change");
            card.Play("card_event");
            yield return new WaitForSeconds(58f / 24f);
            target.Play("EventShowDownPanel_target_on");
            yield return new WaitForSeconds(5f / 10f);
            // Clears the current highlight, then steps it through every remaining level at
            // _bigWinTargetAnimationInterval while the gold tween runs a matching time plus 1 s;
            // with allCount 7, victoriesNum 2 and interval 0.2 that is 5*0.2+1 = 2 s.
            int victories = victoriesNum - 1;
            if (victories >= 0)
            {
                selecteds[victories].SetActive(false);
            }
            float curTime = (allCount - victoriesNum) * _bigWinTargetAnimationInterval + 1f;
            int getGoldCount = curGlodCount;
            // The big win pays as level 7 whatever level was reached.
            curGlodCount = (int)smallGameData.GetRewardData() * DataMap[7].Mag * multiple * SPCard1Multiplier;
            DOTween.To(() => getGoldCount, x => getGoldCount = x, curGlodCount, curTime)
            .OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString(getGoldCount);
            });
            for (int i = victories + 1; i < allCount; i++)
            {
                yield return new WaitForSeconds(_bigWinTargetAnimationInterval);
                if ((i - 1) >= 0)
                {
                    selecteds[i - 1].SetActive(false);
                }
                selecteds[i].SetActive(true);
                text_beilvs_selected[i].gameObject.SetActive(!_doGetSpCard1);
                text_beilvTimes2s_selected[i].gameObject.SetActive(_doGetSpCard1);
            }
            yield return new WaitForSeconds(_bigWinTargetAnimationInterval);
            // Setting 7 makes Result pay level 7 and add both extra score rewards.
            victoriesNum = 7;
            Result();
            yield break;
        }
        // Normal reveal: card3 shows the card at indexB with its suit letter and current rank.
        GContext.container.Resolve<IUIService>().SetImageSprite(card3, $"{atlas_eventpoker_}{pokerColor[allPokerNum[indexB] % 10]}_{curNumberProb.ID}", panelName);
        card.Play("card_fanmian");
        yield return new WaitForSeconds(0.5f);
        result_toast.gameObject.SetActive(true);
        text_lose.SetActive(!isWin);
        text_num_result.gameObject.SetActive(isWin);
        if (isWin)
        {
            result_toast.Play("result_toast_show");
            spineC = StartCoroutine(PlayCelebrate());
            // New payout is base times the next level's Mag times multiple times
            // SPCard1Multiplier, and the toast shows the difference; base 10 with Mag 3 then 5 and
            // multiple 2 goes 60 to 100, shown as "+40".
            PokerNumberGamePlay pokerNumberGamePlay = DataMap[victoriesNum + 1];
            int getGlodCount = curGlodCount;
            curGlodCount = (int)smallGameData.GetRewardData() * pokerNumberGamePlay.Mag * multiple * SPCard1Multiplier;
            text_num_result.text = "+" + ConvertTools.GetNumberString(curGlodCount - getGlodCount);
            yield return new WaitForSeconds(1f);
            DOTween.To(() => getGlodCount, x => getGlodCount = x, curGlodCount, 1f)
            .OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString(getGlodCount);
            });
            // curIndex and victoriesNum advance together on normal wins; after allCount wins the
            // round ends, otherwise the second card becomes the next first card.
            curIndex++;     //答题成功数++
            SetVictories();
            target.Play("EventShowDownPanel_target_on");
            yield return new WaitForSeconds(1f);
            if (curIndex < allCount)
            {
                GContext.Publish(new VibrationData(HapticTypes.Success));
                SetNextData();
            }
            else
            {
                GContext.Publish(new VibrationData(HapticTypes.HeavyImpact));
                Result();
            }
        }
        else
        {
            result_toast.Play("result_toast_show_2");
            spineC = StartCoroutine(PlayFail());
            // Waits for the fail animation to finish before Result opens the reward panel.
            yield return spineC;
            GContext.Publish(new VibrationData(HapticTypes.Failure));
            Result();
        }
    }

    /// <summary>
    /// Pays the round. The reward comes from the level reached (count times Mag), or level 1's base
    /// count without Mag when the first guess failed, then times multiple and SPCard1Multiplier.
    /// For example, count 100, Mag 4, multiple 2 and the x2 card give 100*4*2*2 = 1600. _EVRawGold
    /// repeats the same math from the drop table for analytics.
    /// </summary>
    void Result()
    {
        ItemData itemDataOne;
        PokerNumberGamePlay pokerNumberGamePlay;
        if (victoriesNum > 0)
        {
            pokerNumberGamePlay = _tables.TbPokerNumberGamePlay.DataMap[victoriesNum];
            itemDataOne = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(pokerNumberGamePlay.Reward);
            itemDataOne.count *= pokerNumberGamePlay.Mag;
            _EVRawGold = _tables.TbDrop.DataMap[pokerNumberGamePlay.Reward].DropList.DropCountList[0] * pokerNumberGamePlay.Mag;

        }
        else
        {
            pokerNumberGamePlay = _tables.TbPokerNumberGamePlay.DataMap[1];
            itemDataOne = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(pokerNumberGamePlay.Reward);
            _EVRawGold = _tables.TbDrop.DataMap[pokerNumberGamePlay.Reward].DropList.DropCountList[0];
        }
        _EVRawGold *= SPCard1Multiplier * multiple;
        itemDataOne.count *= multiple * SPCard1Multiplier;
        _EVGold = (int)itemDataOne.count;
        add += (int)itemDataOne.count;
        GContext.container.Resolve<PlayerItemData>().AddItemCount(itemDataOne.id, itemDataOne.count);
        // The score always includes the base PointCount; level 6 adds its ExtraReward drop count,
        // and level 7 or the big win also adds level 7's; the sum is then multiplied by multiple.
        int pokerScore = 0;
        if (_doGetSpCard2)
        {
            pokerScore += _tables.TbPokerPointConfig.DataList[0].PointCount +
                          _tables.TbDrop.GetOrDefault(_tables.TbPokerNumberGamePlay.DataMap[6].ExtraReward).DropList
                              .DropCountList[0] +
                          _tables.TbDrop.GetOrDefault(_tables.TbPokerNumberGamePlay.DataMap[7].ExtraReward).DropList
                              .DropCountList[0];
        }
        else if (victoriesNum < 6)
        {
            pokerScore += _tables.TbPokerPointConfig.DataList[0].PointCount; //答题积分
        }
        else if (victoriesNum == 6)
        {
            pokerScore += _tables.TbPokerPointConfig.DataList[0].PointCount +
                          _tables.TbDrop.GetOrDefault(_tables.TbPokerNumberGamePlay.DataMap[6].ExtraReward).DropList
                              .DropCountList[0]; //答题积分 给予积分的奖励
        }
        else if (victoriesNum >= 7)
        {
            pokerScore += _tables.TbPokerPointConfig.DataList[0].PointCount +
                          _tables.TbDrop.GetOrDefault(_tables.TbPokerNumberGamePlay.DataMap[6].ExtraReward).DropList
                              .DropCountList[0] +
                          _tables.TbDrop.GetOrDefault(_tables.TbPokerNumberGamePlay.DataMap[7].ExtraReward).DropList
                              .DropCountList[0]; //答题积分 给予积分的奖励
        }

        pokerScore *= multiple;
        _EVPokerScore = pokerScore;
        eventShowDownRewardPanel.SetData(victoriesNum, (int)itemDataOne.count   ,pokerScore);
        
        // A listener is added each round; OnClickCloseReward removes it before running.
        btn_reward_close.onClick.AddListener(async () => await OnClickCloseReward(pokerScore));
        
        animator.Play("EventShowDownReward_show", -1, 0);
    }

    /// <summary>
    /// Returns the animator to the main view and waits 666 ms; when every task is finished the
    /// score fly is skipped, otherwise item 2007 with the score opens, closes and flies off before
    /// hiding.
    /// </summary>
    private async Task PlayBonusAnimation(int score)
    {
        animator.Play("EventShowDownPanel_show", -1, 0);
        await Task.Delay(666);
        if (_pokerScoreData.IsAllTaskFinished)
        {
            return;
        }
        _rewardFlyPanel.gameObject.SetActive(true);
        _rewardFlyPanel.SetRewardPopupData(new ItemData(2007, score));
        _rewardFlyPanel.GetComponent<Animation>().Play("reward_common_open");
        await Task.Delay(266);
        
        _rewardFlyPanel.GetComponent<Animation>().Play("reward_common_close");
        await Task.Delay(266);
        await _rewardFlyPanel.ParticleAttractor(false);
        _rewardFlyPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// The button stays disabled while the popup loads so a second tap cannot open it again.
    /// </summary>
    private async Task OnClickBtnBubbleTask()
    {
        _btn_bubble_task.enabled = false;
        await UIManager.Instance.GetUIAsync(UITypes.EventShowDownRewardPopupPanel);
        _btn_bubble_task.enabled = true;
    }

    /// <summary>
    /// Moves the highlight from the previous level to slot victoriesNum, showing the doubled label
    /// when the x2 card is active, then increments; victoriesNum must be below allCount here.
    /// </summary>
    void SetVictories()
    {
        if (victoriesNum > 0)
        {
            selecteds[victoriesNum - 1].SetActive(false);
        }
        selecteds[victoriesNum].SetActive(true);
        if(_doGetSpCard1)
        {
            text_beilvs_selected[victoriesNum].gameObject.SetActive(false);
            text_beilvTimes2s_selected[victoriesNum].gameObject.SetActive(true);
        }
        else
        {
            text_beilvs_selected[victoriesNum].gameObject.SetActive(true);
            text_beilvTimes2s_selected[victoriesNum].gameObject.SetActive(false);
        }
        victoriesNum++;
    }

    /// <summary>
    /// Sets track 0, replacing whatever plays there; the Play coroutines read the new clip's
    /// duration from that track.
    /// </summary>
    private void PlaySpine(string aniName, bool loop = false)
    {
        skeletonGraphic.AnimationState.SetAnimation(0, aniName, loop);
    }

    /// <summary>
    /// Delay between highlight steps in the big win sweep.
    /// </summary>
    [SerializeField] private float _bigWinTargetAnimationInterval = 0.2f;
    /// <summary>
    /// Only refreshes the ticket label from the current token count.
    /// </summary>
    void AddAnim()
    {
        ticked_text_num.text = ConvertTools.GetNumberString2(smallGameData.GetCasinoToken());
    }

    /// <summary>
    /// Publishes a CasinoTokenLessThan condition event with 1 and stops the countdown timer.
    /// </summary>
    void OnDisable ()
    {
        GContext.Publish(new ConditionTypeEvent(ConditionType.CasinoTokenLessThan, 1));
        _timer?.Dispose();
    }
}
