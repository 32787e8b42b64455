/*
 * Drives the build panel for one event partner component: a weighted prize wheel that spends
 * tickets for points, the self and partner score labels, and a stage progress bar whose rewards
 * slide into view as stages are reached. Init binds the panel to the context's current component,
 * then lays out the title, targets and wheel, and catches up on any partner score earned while the
 * panel was closed. The play button, robot score events and reward panel closes all run the same
 * sequence: UpdateTitle animates the score labels, then UpdateTarget fills the bar and grants
 * stage visuals, then the display score is synced and saved. _state and maskGo are shared by all
 * of these paths, so only one sequence runs at a time.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using game;
using DG.Tweening;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using static Unity.Mathematics.math;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using TMPro;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// The component must be bound by Init before any click or event handler runs, because every path
/// reads _component, _context and the wheel weight lists that Init fills.
/// </summary>
public class EventPartnerBuildPanel : MonoBehaviour
{
    [SerializeField] private TMP_Text _textTitle;
    [SerializeField] private TMP_Text _textScoreSelf;
    [SerializeField] private TMP_Text _textScorePartner;
    [SerializeField] private TMP_Text _textScoreSelfAdd;
    [SerializeField] private TMP_Text _textScorePartnerAdd;
    [SerializeField] private TMP_Text _textProgress;
    [SerializeField] private TMP_Text _textTicketCount;
    [SerializeField] private TMP_Text _textPlayCost;
    [SerializeField] private TMP_Text textNameSelf;
    [SerializeField] private TMP_Text textNamePartner;
    [SerializeField] private Button _btnInfo;
    [SerializeField] private Button _btnPlay;
    [SerializeField] private Image _imageMe;
    [SerializeField] private Image _imagePartner;
    [SerializeField] private Image _bar;
    [SerializeField] private Image _iconTicket;
    [SerializeField] private Image iconButton;
    [SerializeField] private Button btnTicket;
    [SerializeField, Tooltip("Last one is the grand prize.")] List<RewardItemNew> rewards;
    [SerializeField] private Transform _wheel;
    [SerializeField] private Transform wheelShow;
    /// <summary>
    /// Piece i is paired with index i of the table's SpinBg, SpinPoint and SpinWeight lists, so the
    /// scene must hold at least as many pieces as those lists have entries.
    /// </summary>
    [SerializeField] private EventPartnerWheelPiece[] _wheelPieces;
    [SerializeField] private EventPartnerMultiplierController _btnMultiplier;

    [SerializeField] private GameObject turntableGo;
    [SerializeField] private GameObject iconTicketGo;
    [SerializeField] private GameObject finishedGo;
    [SerializeField] private GameObject fxFinishGo;
    [SerializeField] private GameObject fxTextGlowMe;
    [SerializeField] private GameObject fxTextGlowPartner;
    [SerializeField] private GameObject targetContentGo;
    [SerializeField] private GameObject maskGo;

    [SerializeField] private Animation _animationMe;
    [SerializeField] private Animation _animationPartner;
    [SerializeField] private Animation animationLight;
    [SerializeField] private Animation animationPointer;

    [SerializeField] private Animator animatorBtnPlay;
    [SerializeField] private Animator animatorBtnMultiplier;

    [SerializeField, Tooltip("Animation duration of score adding in build panel. In seconds.")] private float _animationScoreAddDuration = 1.0f;
    /// <summary>
    /// Total wait in seconds from showing a "+N" label to starting its count-up tween;
    /// pointAddDelay is spent before the label animation and the remainder after it.
    /// </summary>
    [SerializeField]
    private float textScoreDelay = 1.0f;
    /// <summary>
    /// Pause in seconds at the end of UpdateTitle, taken only when a score change was actually
    /// animated.
    /// </summary>
    [SerializeField]
    private float titleEnding = 0.5f;
    [SerializeField, Tooltip("弹出奖励面板的延迟，从侧边奖励响应与组件升级动画开始播放开始算起，默认值为-1，其效果为紧接着侧边奖励响应动画结束")]
    private float jiandaRewardPanelPopupDelay = -1;
    [SerializeField] private EventPartnerTips tips;
    
    private Tables _tables;
    private EventPartnerData _data;
    private IUserService _userService;
    private EventPartnerData.Component _component;
    private PlayerItemData _playerItemData;
    private IEventAggregator _eventAggregator;
    /// <summary>
    /// Taken from EventPartnerAct.Ctx in each Init call, and the source of the current component
    /// index and the event aggregator.
    /// </summary>
    private EventPartnerAct.Context _context;

    public enum ERewardDistributeState
    {
        Given,
        NoNeed,
        Fail
    }

    /// <summary>
    /// Anchored y of the target list for each progress index 0..5; for example, index 3 moves the
    /// list to -386 so that later rewards come into view.
    /// </summary>
    private readonly float[] _targetPositions = { 0f, 0f, -193f, -386f, -386f, -386f };

    // Each index corresponds to, when component slot is taking progress, which two rewards should be displayed.
    private readonly int[,] _rewardVisibilityCheckList = { { 0, 1 }, { 0, 1 }, { 1, 2 }, { 2, 3 }, { 2, 3 }, { 2, 3 } };

    private enum EEventPartnerBuildPanelState
    {
        Playing,
        Standby,
        Finished,
        Inactive
    }

    /// <summary>
    /// Guards every entry point: a spin or score animation starts only from Standby, and
    /// SetStateInactive blocks them all.
    /// </summary>
    private EEventPartnerBuildPanelState _state;
    /// <summary>
    /// The RewardPanelClose subscription that calls UpdateTarget again, so each further stage is
    /// processed after the previous reward popup closes; it is dropped once the maximum score is
    /// shown.
    /// </summary>
    private IDisposable? _targetUpdateLoopSubscription;
    /// <summary>
    /// Holds the aggregator subscriptions made in Init; it is disposed in OnDisable and rebuilt on
    /// the next Init.
    /// </summary>
    private UniRx.CompositeDisposable? _disposables;

    /// <summary>
    /// Resolves the shared services once and wires the buttons; these listeners outlive Init calls,
    /// unlike the aggregator subscriptions.
    /// </summary>
    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        _data = GContext.container.Resolve<EventPartnerData>();
        _userService = GContext.container.Resolve<IUserService>();
        _playerItemData = GContext.container.Resolve<PlayerItemData>();

        _btnInfo.onClick.AddListener(() => { UIManager.Instance.ShowUI(UITypes.EventPartnerInfoPopupPanel); });
        btnTicket.onClick.AddListener(()=>{ tips.ShowBuildTip(); });
        
        _btnPlay.onClick.AddListener(OnClickPlay);

    }

    /// <summary>
    /// Only the reward-close loop is released here; the aggregator subscriptions are released in
    /// OnDisable instead.
    /// </summary>
    private void OnDestroy()
    {
        _targetUpdateLoopSubscription?.Dispose();
        _targetUpdateLoopSubscription = null;
    }

    /// <summary>
    /// Can be called again for a different component, so the previous subscriptions are disposed
    /// before new ones are made.
    /// </summary>
    public async Task Init()
    {
        _context = EventPartnerAct.Ctx;
        // Dispose-then-recreate lets a second Init start with no handlers bound to the previous
        // component.
        _disposables?.Dispose();
        _disposables = new UniRx.CompositeDisposable();
        var componentIndex = _context.CurrentComponentIdx;
        _component = _data.Components[componentIndex];

        _eventAggregator = _context.EventAggregator;

        // Shows either the wheel or the finished view, depending on whether this component is
        // already built.
        InitByState(_component.IsBuilt);

        // Standby must be set before InitPartnerAddScore runs, because that method returns
        // straight away in any other state.
        _state = EEventPartnerBuildPanelState.Standby;

        InitTitle();
        // Lays out the bar from the last displayed score and sets _scoreDisplayLocal to that
        // score, not to the live score, so the gain is animated afterwards.
        InitTarget(_component.ScoreDisplay);
        var itemIcon = _tables.TbItem[_tables.TbEventPartnerMain[_data.RedirectId].WheelTicket].Icon;
        // InitWheel initialises the multiplier control, so the cost computed below already
        // reflects the restored multiplier.
        InitWheel(itemIcon);
        
        GContext.container.Resolve<IUIService>().SetImageSprite(_iconTicket, itemIcon);
        var playCost = _tables.TbEventPartnerMain[_component.RedirectID].SpinRequire * _btnMultiplier.Multiplier;
        // Red marks that the current balance cannot pay for one spin at this multiplier.
        _textTicketCount.color = _data.TicketCount < playCost? Color.red : Color.white;
        _textTicketCount.text = _data.TicketCount.ToString();

        // Prevents a repeated Init from stacking a second RewardPanelClose handler.
        _targetUpdateLoopSubscription?.Dispose();
        _targetUpdateLoopSubscription = null;

        _targetUpdateLoopSubscription = GContext.OnEvent<RewardPanelClose>().Subscribe((e) =>
        {
            UpdateTarget();
        });
        
        // Robot score additions are replayed through HandlePartnerAddScore; the returned task is
        // not awaited, and that method waits a frame before checking state.
        _eventAggregator.GetEvent<EventPartnerRobotAddScore>().Subscribe(e =>
        {
            HandlePartnerAddScore();
        }).AddTo(_disposables);
        _eventAggregator.GetEvent<EventPartnerMultiplierChange>().Subscribe(OnMultiplierChange).AddTo(_disposables);
        // Catches up on self or partner score that is already stored but not yet displayed, using
        // the same animation path as a spin.
        await InitPartnerAddScore();
    }

    /// <summary>
    /// Built components hide the wheel and ticket icon and show the finished view and its effect.
    /// </summary>
    private void InitByState(bool isBuilt)
    {
        turntableGo.SetActive(!isBuilt);
        iconTicketGo.SetActive(!isBuilt);
        finishedGo.SetActive(isBuilt);
        fxFinishGo.SetActive(isBuilt);
    }

    /// <summary>
    /// Fills names, avatars and the displayed scores, and resets both "+N" labels to zero scale so
    /// the point_add animations can grow them later.
    /// </summary>
    private void InitTitle()
    {
        var myName = _userService.DisplayName;
        var partnerName = _component.PartnerDisplayName;
        textNameSelf.text = myName;
        textNamePartner.text = partnerName;
        _textTitle.text = myName + "&" + partnerName;
        GContext.container.Resolve<IUIService>().SetHeadImage(_imageMe, _userService.AvatarUrl);
        // Robot partners take their avatar from the robot table by BotIndex; human partners use
        // their stored avatar URL.
        var avatarUrl = _component.IsPartnerRobot ? _tables.TbRobot[_component.BotIndex].Avatar : _component.PartnerAvatarUrl;
        GContext.container.Resolve<IUIService>().SetHeadImage(_imagePartner, avatarUrl);
        _textScoreSelf.text = _component.ScoreSelfDisplay.ToString();
        _textScorePartner.text = _component.ScorePartnerDisplay.ToString();
        _textScoreSelfAdd.gameObject.SetActive(true);
        _textScorePartnerAdd.gameObject.SetActive(true);
        _textScoreSelfAdd.transform.localScale = Vector3.zero;
        _textScorePartnerAdd.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// With the default dropId of -1 only the received flag is set, and the item keeps whatever
    /// data and click handler it had before.
    /// </summary>
    private void SetRewardItem(RewardItemNew item, int dropId = -1, int scoreTarget = -1, bool isReceived = false)
    {
        item.SetReceived(isReceived);
        if (dropId == -1) return; // dropId being -1 indicates dropping nothing.
        var rewardList = _playerItemData.GetItemDataByDropId(dropId);

        // When the drop holds a single entry, that entry's id and count are shown directly on the
        // item.
        if (rewardList.Count <= 1)
        {
            item.SetData(rewardList[0].id, ((int)rewardList[0].count).ToString());
            item.text_num.gameObject.SetActive(true);
            item.text_num.text = ConvertTools.GetNumberString((int)rewardList[0].count);
        }

        // Old listeners are removed first so that repeated Init calls leave a single tip handler
        // on the button.
        item.btn_click.onClick.RemoveAllListeners();
        item.btn_click.onClick.AddListener(async () =>
        {
            // The tip receives the full drop list, the live score and this stage's score target,
            // and is anchored to the button's transform.
            var gameObject = await UIManager.Instance.ShowUI(UITypes.EventPartnerTip);
            if (gameObject == null) return;
            _component.GetProgressIdx(_component.Score);
            gameObject.GetComponent<EventPartnerRewardTip>().Init(rewardList, _component.Score, scoreTarget, item.btn_click.gameObject.transform);

        });
    }

    /// <summary>
    /// Puts the bar, the reward items and the target list at the position for a given score without
    /// animation.
    /// </summary>
    private void InitTarget(int score)
    {
        var progressIdx = _component.GetProgressIdx(score);

        var stageRewards = _tables.TbEventPartnerMain[_component.RedirectID].StageReward;
        var stagePoints = _tables.TbEventPartnerMain[_component.RedirectID].StagePoint;

        // GetProgress supplies the bar fill for the score, and GetProgressIdx supplies the stage
        // index used for the lookups below.
        _bar.fillAmount = _component.GetProgress(score);

        for (int i = 0; i < rewards.Count; i++)
        {
            var item = rewards[i];
            // A stage counts as received when its index is below LastProgressReceived; for
            // example, with LastProgressReceived 2, items 0 and 1 are shown as claimed.
            SetRewardItem(item, stageRewards[i], stagePoints[i], _component.LastProgressReceived > i);
            item.gameObject.SetActive(i == rewards.Count - 1); // simply disable all except for the rightmost one (grand prize)
        }

        // Then enable the corresponding two reward items according to progress.
        for (int i = 0; i < 2; i++)
        {
            // Progress index 2, for example, shows rewards 1 and 2 next to the grand prize that
            // stayed active above.
            rewards[_rewardVisibilityCheckList[progressIdx, i]].gameObject.SetActive(true);
        }

        // Indices above 5 are clamped so the label and the _targetPositions lookup stay within the
        // six entries.
        if (progressIdx > 5) progressIdx = 5;
        _textProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", string.Format("{0}/{1}", progressIdx, stageRewards.Count));

        var targetContainerPosition = targetContentGo.GetComponent<RectTransform>().anchoredPosition;
        // Only y changes; x of the anchored position is kept.
        targetContainerPosition.y = _targetPositions[progressIdx];
        targetContentGo.GetComponent<RectTransform>().anchoredPosition = targetContainerPosition;

        // The baseline from which UpdateTarget measures newly gained score.
        _scoreDisplayLocal = _component.ScoreDisplay;
    }

    /// <summary>
    /// Sets up the pieces, cost label and restored angle, and builds the cumulative weight table
    /// that SpinWheel samples.
    /// </summary>
    private void InitWheel(string iconTicket)
    {
        var stageInfo = _tables.TbEventPartnerMain[_component.RedirectID];

        // The multiplier control must be initialised before it is read for piece scores and cost
        // below.
        _btnMultiplier.Init(_data.RedirectId, _eventAggregator);

        for (int i = 0; i < _wheelPieces.Length; i++)
        {
            // Each piece shows its base points scaled by the current multiplier;
            // OnMultiplierChange refreshes these later.
            _wheelPieces[i].Init(stageInfo.SpinBg[i], stageInfo.SpinPoint[i] * _btnMultiplier.Multiplier, _context);
        }

        _textPlayCost.text = (stageInfo.SpinRequire * _btnMultiplier.Multiplier).ToString();
        // Both the hit-test wheel and the display wheel start at the stored angle, so they rotate
        // in step during a spin.
        _wheel.rotation = Quaternion.AngleAxis(_data.LastWheelRotation, Vector3.forward);
        wheelShow.rotation = Quaternion.AngleAxis(_data.LastWheelRotation, Vector3.forward);

        // initialize spin weight
        spinWeightList = new List<int>(stageInfo.SpinWeight);
        // Converts weights to running totals in place, working from the end so the earlier entries
        // are still raw when they are added; weights [10,20,30] become [10,30,60].
        for (var i = spinWeightList.Count - 1; i >= 0; i--)
        {
            for (var j = i - 1; j >= 0; j--) spinWeightList[i] = spinWeightList[j] + spinWeightList[i];
        }

        // Base points per piece; SpinWheel multiplies them by the multiplier at spin time.
        spinPointList = stageInfo.SpinPoint;

        animatorBtnPlay.Play("Normal");
        animatorBtnMultiplier.Play("Normal");
        // A fresh wheel always becomes spinnable, whatever state it had before.
        _state = EEventPartnerBuildPanelState.Standby;
        GContext.container.Resolve<IUIService>().SetImageSprite(iconButton, iconTicket);
    }

    /// <summary>
    /// The mask goes up before the state check so nothing else can be tapped while the spin and its
    /// animations run.
    /// </summary>
    private async void OnClickPlay()
    {
        maskGo.SetActive(true);
        if (_state != EEventPartnerBuildPanelState.Standby)
        {
            maskGo.SetActive(false);
            return;
        }

        _state = EEventPartnerBuildPanelState.Playing;
        _btnPlay.enabled = false;
        _btnMultiplier.ToggleMultiplierButtonFunction(false);
        var itemCount = await SpinWheel();
        // -2 means the server rejected the build for a reason other than tickets; the panel is
        // restored to Standby with no tip.
        if (itemCount == -2)
        {
            _btnPlay.enabled = true;
            _btnMultiplier.ToggleMultiplierButtonFunction(true);
            animatorBtnPlay.Play("Normal");
            animatorBtnMultiplier.Play("Normal");
            _state = EEventPartnerBuildPanelState.Standby;
            maskGo.SetActive(false);
            return;
        }
        // -1 means the server reported too few tickets; the tip is shown and the panel is restored
        // to Standby.
        if(itemCount == -1)
        {
            tips.ShowBuildBtnTip();
            _btnPlay.enabled = true;
            _btnMultiplier.ToggleMultiplierButtonFunction(true);
            animatorBtnPlay.Play("Normal");
            animatorBtnMultiplier.Play("Normal");
            _state = EEventPartnerBuildPanelState.Standby;
            maskGo.SetActive(false);
            return;
        }

        // Analytics values for the spin: the multiplier and the cost spent, as returned by
        // SpinWheel.
        _EvMultiplier = _btnMultiplier.Multiplier;
        _evItemCount = itemCount;
        // Read after SpinWheel has already applied the ticket deduction.
        _evAvailableTicket = _data.TicketCount;

        // When the remaining tickets cannot pay for another spin at this cost, the multiplier
        // control switches via SwitchToNextMax and the piece scores and cost label are refreshed.
        if (itemCount > _data.TicketCount)
        {
            _btnMultiplier.SwitchToNextMax();
            var e = new EventPartnerMultiplierChange();
            OnMultiplierChange(e);
        }

        // Update Tickets Ui
        var playCost = _tables.TbEventPartnerMain[_component.RedirectID].SpinRequire * _btnMultiplier.Multiplier;
        _textTicketCount.color = _data.TicketCount < playCost? Color.red : Color.white;

        // Animates the self score gain first, then the bar updates from the previously displayed
        // score.
        await UpdateTitle();

        // When no new stage is crossed, only the add-score effect plays; when a stage is crossed,
        // PlayRewardShineAnimation calls UpgradeComponent instead.
        if (_component.GetProgressIdx(_component.Score) <= _component.GetProgressIdx(_component.ScoreDisplay))
        {
            _context.PlayAddScoreFx(_component.ComponentIndex);
        }
        // Set from ScoreDisplay before SyncDisplayScore runs, so UpdateTarget animates from the
        // old displayed value up to Score.
        _scoreDisplayLocal = _component.ScoreDisplay;
        await UpdateTarget();
        // Passes the post-spin ticket count to FishingEventData keyed by this event's id.
        GContext.container.Resolve<FishingEventData>().SaveTransitionData(_data.EventId, _data.TicketCount);
        // Syncing after the animations marks the score as displayed, so the next Init or event
        // does not replay the gain.
        _component.SyncDisplayScore();
        _data.SaveData();

        _EvComponentId = _component.ComponentId;
        // Exactly one of the two ids is filled in: the teammate id for a human partner, or the
        // robot index for a robot.
        _evTeammateId = _component.IsPartnerRobot ? "" : _component.PartnerId;
        _evRobotId = _component.IsPartnerRobot ? EventPartnerBot.Id2Idx(_component.PartnerId).ToString() : "";

        // Disposing the GEvent at the end of the using block completes the "event_partners" record
        // with the spin values gathered above.
        using (GEvent gevent = GEvent.GameEvent("event_partners"))
        {
            gevent.AddContent("component_id", _EvComponentId)
                .AddContent("teammate_id", _evTeammateId)
                .AddContent("robot_id", _evRobotId)
                .AddContent("multiple", _EvMultiplier)
                .AddContent("item_count", _evItemCount)
                .AddContent("available_ticket", _evAvailableTicket)
                .AddContent("points", _EvPoints);
        }
        
        maskGo.SetActive(false);
    }

    /// <summary>
    /// Replays score already stored for self or partner but not yet displayed; it is the same
    /// sequence as a spin, minus the wheel and server build call.
    /// </summary>
    private async Task InitPartnerAddScore()
    {
        maskGo.SetActive(true);
        // A gain is pending whenever the displayed value is below the stored value for either
        // side.
        var trySelfAdd = _component.ScoreSelfDisplay < _component.ScoreSelf;
        var tryPartnerAdd = _component.ScorePartnerDisplay < _component.ScorePartner;
        // Returns without animating when another sequence owns the panel or there is nothing to
        // show.
        if (_state != EEventPartnerBuildPanelState.Standby || (!trySelfAdd && !tryPartnerAdd))
        {
            maskGo.SetActive(false);
            return;
        }

        //*** If the partner is the teammate, it will be received when handling teammate's add score.
        //*** Therefore, it should be prevented during this class state is `Standby`.
        _state = EEventPartnerBuildPanelState.Playing;
        _btnPlay.enabled = false;
        _btnMultiplier.ToggleMultiplierButtonFunction(false);
        animatorBtnMultiplier.Play("Pressed");
        animatorBtnPlay.Play("Pressed");

        // adjust logging, partner of the component is teammate.
        if (!trySelfAdd)
        {
            // Only the partner gained points, so trigger 2 is recorded.
            _EvStageTrigger = 2;
        }
        // adjust logging, partner of the component is robot.
        else
        {
            // Checks whether the self gain alone, added to the partner score already shown,
            // reaches a new stage; for example, self 300 plus partner 250 crossing a 500 stage
            // point with LastProgressReceived 0 gives trigger 1.
            var totalScore = _component.ScoreSelf + _component.ScorePartnerDisplay;
            _EvStageTrigger = (_component.GetProgressIdx(totalScore) > _component.LastProgressReceived) ? 1 : 2;
        }

        // Stage rewards are granted before the animations, so LastProgressReceived is already
        // advanced when UpdateTarget runs.
        var rewardState = TryGiveRewards();
        if(rewardState != ERewardDistributeState.Given) Debug.Log($"<color=#c191ff>No reward given: {rewardState}</color>");
        await UpdateTitle();

        if (_component.GetProgressIdx(_component.Score) <= _component.GetProgressIdx(_component.ScoreDisplay))
        {
            _context.PlayAddScoreFx(_component.ComponentIndex);
        }
        _scoreDisplayLocal = _component.ScoreDisplay;
        await UpdateTarget();
        // Marks the replayed gain as displayed before saving.
        _component.SyncDisplayScore();
        _data.SaveData();

        _btnPlay.enabled = true;
        _btnMultiplier.ToggleMultiplierButtonFunction(true);
        animatorBtnMultiplier.Play("Normal");
        animatorBtnPlay.Play("Normal");
        // Standby is restored unconditionally here, even when UpdateTarget left the panel busy
        // after a stage popup.
        _state = EEventPartnerBuildPanelState.Standby;
        maskGo.SetActive(false);
    }

    /// <summary>
    /// Replays a robot partner's score gain; it runs only for the partner side and always records
    /// trigger 2.
    /// </summary>
    public async Task HandlePartnerAddScore()
    {
        // Waiting a frame lets the event finish its current dispatch before the state and the
        // scores are read.
        await Awaiters.NextFrame;
        maskGo.SetActive(true);
        // Skipped when the panel is busy or the partner score is already shown in full.
        if (_state != EEventPartnerBuildPanelState.Standby || _component.ScorePartnerDisplay >= _component.ScorePartner)
        {
            maskGo.SetActive(false);
            return;
        }

        _state = EEventPartnerBuildPanelState.Playing;
        _btnPlay.enabled = false;
        _btnMultiplier.ToggleMultiplierButtonFunction(false);
        animatorBtnMultiplier.Play("Pressed");
        animatorBtnPlay.Play("Pressed");

        _EvStageTrigger = 2;
        // The reward state is not checked here; a NoNeed result simply leaves the stage data
        // unchanged.
        TryGiveRewards();
        await UpdateTitle();

        if (_component.GetProgressIdx(_component.Score) <= _component.GetProgressIdx(_component.ScoreDisplay))
        {
            _context.PlayAddScoreFx(_component.ComponentIndex);
        }
        _scoreDisplayLocal = _component.ScoreDisplay;
        await UpdateTarget();
        _component.SyncDisplayScore();
        _data.SaveData();

        _btnPlay.enabled = true;
        _btnMultiplier.ToggleMultiplierButtonFunction(true);
        animatorBtnMultiplier.Play("Normal");
        animatorBtnPlay.Play("Normal");
        _state = EEventPartnerBuildPanelState.Standby;
        maskGo.SetActive(false);
    }

    /// <summary>
    /// Analytics fields, filled during a spin or a stage reward and sent with the GEvent records.
    /// </summary>
    private int _EvComponentId = 0;
    private int _EvMultiplier = 0;
    private int _EvPoints = 0;
    private int _evItemCount = 0;
    private int _evAvailableTicket = 0;
    private string _evTeammateId;
    private string _evRobotId;

    // 每一份背景的权重
    private List<int> spinWeightList;
    // 每一份背景对应的积分
    private List<int> spinPointList;

    /// <summary>
    /// Wheel motion tuning: a short backward anticipation, a main eased spin, then a follow-through
    /// that springs back; all values are in degrees and seconds.
    /// </summary>
    [SerializeField] private float _rotationTime;
    [SerializeField] private float anticipationRotation;
    [SerializeField] private float anticipationTime;
    [SerializeField] private float followThroughRotation;
    [SerializeField] private float followThroughTime;
    /// <summary>
    /// Margin in degrees kept from each slice edge so the wheel never stops on a boundary between
    /// two pieces.
    /// </summary>
    [SerializeField] private float safeAngle;
    [SerializeField] private AnimationCurve easeOutCurve;

    // For debug use
    private int _debugFlag = 0;

    /// <summary>
    /// Returns an ItemCount to confirm cost ticket count, while -1 returned to indicate insufficient ticket, and -2 when errors occur.
    /// </summary>
    private async Task<int> SpinWheel()
    {
        // Cost uses the event-level RedirectId, while the points use the component's table entry
        // through spinPointList.
        var cost = _btnMultiplier.Multiplier * _tables.TbEventPartnerMain[_data.RedirectId].SpinRequire;
        // Draws in [0, total weight); with running totals [10,30,60] the draw falls in 0..59.
        var random = Random.Range(0, spinWeightList[^1]);
        var idx = 0;
        // Picks the first bucket whose running total exceeds the draw, with the last bucket as the
        // fall-through; a draw of 35 with [10,30,60] selects index 2.
        for (; idx < spinWeightList.Count - 1; idx++)
        {
            if (random < spinWeightList[idx])
            {
                break;
            }
        }
        // Points for the chosen piece, scaled by the multiplier at the moment of the spin.
        var scoreToAdd = spinPointList[idx] * _btnMultiplier.Multiplier;

        _EvPoints = scoreToAdd;

        var newScore = _component.ScoreSelf + scoreToAdd;

        // The score sent to the server is capped at MaxScore.
        newScore = newScore <= _component.MaxScore ? newScore : _component.MaxScore;

        var request = new EventPartnerData.EventBuildBuildRequest()
        {
            Cost = cost,
            PartnerId = _component.PartnerId,
            NewScore = newScore,
            SlotId = _context.CurrentComponentIdx
        };

        // The new stage index is computed from the combined score; the request carries it only
        // when it moves past the stages already received.
        var newProgress = _component.GetProgressIdx(_component.Score + scoreToAdd);
        if (newProgress - _component.LastProgressReceived > 0)
        {
            request.LastProgressReceived = newProgress;
        }

        // The server must confirm the build before any local score, ticket or wheel state changes.
        var response = await GContext.container.Resolve<ICustomServerMgr>().EventPartnerRequest<EventPartnerData.EventBuildBuildResponse>("build", request);

        // The insufficient-token case gets its own return value so OnClickPlay can show the ticket
        // tip.
        if (response.State == EventPartnerData.EEventBuildBuildState.InsufficientToken)
        {
            Debug.Log($"<color=#42b734>[EventPartner] BuildRequestFail({response.State}): {response.Message}</color>");
            return -1;
        }

        if (response.State != EventPartnerData.EEventBuildBuildState.Success)
        {
            Debug.Log($"<color=#42b734>[EventPartner] BuildRequestFail({response.State}): {response.Message}</color>");
            return -2;
        }
        //更新积分
        animatorBtnPlay.Play("Pressed");
        animatorBtnMultiplier.Play("Pressed");
        animationLight.Play("light_loop");

        // Local state is updated only after a Success response: the self score is added and the
        // cost deducted.
        _component.AddSelfScore(scoreToAdd);
        _data.AddPartnerTicketForce(-cost);
        //---Recover the text 
        _textTicketCount.text = _data.TicketCount.ToString();
        // Colours the balance against a single spin at the cost just paid.
        _textTicketCount.color = _data.TicketCount < cost? Color.red : Color.white;
        // Grants any stage rewards reached by this spin and advances LastProgressReceived before
        // the analytics values below are read.
        TryGiveRewards();
        _EvPointsPlayer = _component.ScoreSelf;
        _evPointsTeammate = _component.ScorePartner;

        // Clamps the stage index to the last stage point, so a component that has received every
        // stage still indexes a valid entry.
        _EvStageId = _component.LastProgressReceived >= _tables.TbEventPartnerMain[_component.RedirectID].StagePoint.Count
            ? _tables.TbEventPartnerMain[_component.RedirectID].StagePoint.Count - 1
            : _component.LastProgressReceived;
        // Points beyond the stage threshold; for example, a score of 620 against a 500 stage point
        // gives 120.
        _EvPointsOverflow = _component.Score - _tables.TbEventPartnerMain[_component.RedirectID].StagePoint[_EvStageId];
        _EvStageTrigger = 1;
        // When the score passes the stage threshold, the overflow is taken off the player's
        // points, so they report only the points up to that threshold.
        if (_component.Score > _tables.TbEventPartnerMain[_component.RedirectID].StagePoint[_EvStageId])
        {
            _EvPointsPlayer -= _component.Score - _tables.TbEventPartnerMain[_component.RedirectID].StagePoint[_EvStageId];
        }

        // 计算要旋转的角度
        // --n：选中转盘分割份数
        // --diff：每一份应该旋转的角度
        var n = spinWeightList.Count;
        // Each of the n slices spans diff degrees; with 8 pieces that is 45 degrees per slice.
        var diff = 360.0f / n;
        // The resting angle is picked inside slice (n - idx), with safeAngle kept from both edges;
        // with n=8 and idx=2 the range is 270+safe to 315-safe.
        var plateDiff = Random.Range((n - idx) * diff + safeAngle, (n - idx) * diff + diff - safeAngle);
        // The target angle is saved before the animation starts, so the stored angle matches the
        // result even if the panel closes mid-spin.
        _data.RecordWheelRotation(plateDiff);
        _data.SaveData();
        var baseRotation = _wheel.rotation.eulerAngles.z;

        // The net wheel rotation is minus this amount, so the wheel ends at plateDiff modulo 360
        // from any starting angle.
        var rotationAngle = baseRotation - plateDiff;
        // Both loops bring the rotation into [900, 1260) degrees, that is 2.5 to 3.5 turns; a
        // start of 0 with plateDiff 290 gives -290, which becomes 1150.
        while (rotationAngle >= 1260)
        {
            rotationAngle -= 360;
        }

        // Adds whole turns until the rotation reaches at least 900 degrees; whole turns do not
        // change the final angle.
        while (rotationAngle < 900)
        {
            rotationAngle += 360;
        }

        // The pointer animations follow the three wheel phases: start, loop and end.
        animationPointer.Play("zhizhen_start");
        // Vector3.back times a negative value adds positive z, which is the backward anticipation;
        // wheelShow gets the same tween without being awaited.
        wheelShow.DORotate(Vector3.back * -anticipationRotation, anticipationTime, RotateMode.LocalAxisAdd);
        await _wheel.DORotate(Vector3.back * -anticipationRotation, anticipationTime, RotateMode.LocalAxisAdd).AsyncWaitForCompletion();
        animationPointer.Play("zhizhen_loop");
        // The main spin cancels the anticipation and overshoots by followThroughRotation, and the
        // eased curve slows it to a stop.
        wheelShow.DORotate(Vector3.back * (rotationAngle + anticipationRotation + followThroughRotation), _rotationTime, RotateMode.LocalAxisAdd)
            .SetEase(easeOutCurve);
        await _wheel.DORotate(Vector3.back * (rotationAngle + anticipationRotation + followThroughRotation), _rotationTime, RotateMode.LocalAxisAdd).SetEase(easeOutCurve).AsyncWaitForCompletion();
        
        animationPointer.Play("zhizhen_end");
        // Rotating back by followThroughRotation leaves the net change at exactly minus
        // rotationAngle.
        wheelShow.DORotate(Vector3.back * -followThroughRotation, followThroughTime, RotateMode.LocalAxisAdd);
        
        await _wheel.DORotate(Vector3.back * -followThroughRotation, followThroughTime, RotateMode.LocalAxisAdd).AsyncWaitForCompletion();

        animationLight.Play("light_end");
        // The selected piece's show animation finishes before the spin counts as done.
        await _wheelPieces[idx].PlayShow();
        // On success the cost is returned, and OnClickPlay compares it with the remaining balance.
        return cost;
    }

    /// <summary>
    /// Animates "+N" labels and count-up tweens for whichever side has undisplayed score; the
    /// partner side runs first, then self.
    /// </summary>
    private async Task UpdateTitle()
    {
        maskGo.SetActive(true);
        // Nothing has changed since the last display, so the mask is dropped and no delays are
        // spent.
        if (_component.ScoreDisplay >= _component.Score)
        {
            maskGo.SetActive(false);
            return;
        }

        // The "+N" text is the gap between stored and displayed partner score; a display of 120
        // against a stored 180 shows "+60".
        if (_component.ScorePartnerDisplay < _component.ScorePartner)
        {
            _textScorePartnerAdd.text = "+" + (_component.ScorePartner - _component.ScorePartnerDisplay).ToString();
            // With textScoreDelay 1 and pointAddDelay 0.3, the label animation starts after 0.3s
            // and the count-up starts 0.7s later.
            await Task.Delay(TimeSpan.FromSeconds(pointAddDelay));
            _animationPartner.Play("point_add");
            await Task.Delay(TimeSpan.FromSeconds(textScoreDelay - pointAddDelay));

            var score = _component.ScorePartnerDisplay;
            // The count-up is not awaited; only the titleEnding wait below holds the caller back.
            DOTween.To(() => score,
                    value => score = value,
                    _component.ScorePartner,
                    _animationScoreAddDuration)
                .OnUpdate(() => { _textScorePartner.text = score.ToString(); });
        }

        // Same sequence for the player's own score, run after the partner waits have finished.
        if (_component.ScoreSelfDisplay < _component.ScoreSelf)
        {
            _textScoreSelfAdd.text = "+" + (_component.ScoreSelf - _component.ScoreSelfDisplay).ToString();
            await Task.Delay(TimeSpan.FromSeconds(pointAddDelay));
            _animationMe.Play("point_add");
            await Task.Delay(TimeSpan.FromSeconds(textScoreDelay - pointAddDelay));

            var score = _component.ScoreSelfDisplay;
            DOTween.To(() => score,
                    value => score = value,
                    _component.ScoreSelf,
                    _animationScoreAddDuration)
                .OnUpdate(() => { _textScoreSelf.text = score.ToString(); });
        }

        // On this path maskGo stays active; the caller turns it off when its own sequence ends.
        await Task.Delay(TimeSpan.FromSeconds(titleEnding));
    }

    /// <summary>
    /// Grants every stage reward between LastProgressReceived and the current score's stage in one
    /// batch; it returns NoNeed when no stage was crossed.
    /// </summary>
    private ERewardDistributeState TryGiveRewards()
    {
        var newProgress = _component.GetProgressIdx(_component.Score);
        var progressGap = newProgress - _component.LastProgressReceived; // Progress gap indicates through how many stages we've gone
        // Guards against granting a stage twice, since LastProgressReceived already counts the
        // stages that have been paid out.
        if (progressGap <= 0) return ERewardDistributeState.NoNeed;

        // LastProgressReceived 1 and new progress 3 give a gap of 2, so StageReward entries 1 and
        // 2 are granted.
        var stageRewardList = _tables.TbEventPartnerMain[_component.RedirectID].StageReward.GetRange(_component.LastProgressReceived, progressGap);
        // Advanced before the items are added, so a second call for the same score returns NoNeed.
        _component.LastProgressReceived = newProgress;
        _playerItemData.AddItemByDropList(stageRewardList, false, 0, RewardType.Normal, false);

        var request = new EventPartnerData.EventBuildUpdateProgressRequest()
        {
            SlotId = _component.ComponentIndex,
            NewProgress = newProgress
        };
        // The progress update is sent without awaiting, and its response is not checked.
        GContext.container.Resolve<ICustomServerMgr>().EventPartnerRequest<EventPartnerData.EventBuildUpdateProgressResp>("update-progress",
            request);

        return ERewardDistributeState.Given;
    }

    /// <summary>
    /// Seconds between showing a "+N" label and playing its point_add animation.
    /// </summary>
    [SerializeField] private float pointAddDelay;

    /// <summary>
    /// Stage reward analytics, filled in by SpinWheel and UpdateTarget and sent with
    /// "event_partners_reward".
    /// </summary>
    private int _EvStageId;
    private int _EvStagePoint;
    private int _EvPointsPlayer;
    private int _evPointsTeammate;
    private int _EvRewardList;
    private int _EvRewardHook;
    private int _EvRewardCash;
    private int _EvStageTrigger;
    private int _EvPointsOverflow;

    private const float TargetSlideTime = 0.5f;

    /// <summary>
    /// The score that the bar and target list currently show; UpdateTarget advances it one stage
    /// per call until it reaches _component.Score.
    /// </summary>
    private int _scoreDisplayLocal;

    /// <summary>
    /// Moves the bar at most one stage per call: it either fills up to the live score, finishes at
    /// the maximum score, or crosses one stage, plays its reward, and waits for the next
    /// RewardPanelClose to continue.
    /// </summary>
    private async Task UpdateTarget()
    {
        maskGo.SetActive(true);

        var rewardList = _tables.TbEventPartnerMain[_component.RedirectID].StageReward;
        var stagePoints = _tables.TbEventPartnerMain[_component.RedirectID].StagePoint;
        // Stage index of what is shown, compared with the stage index of the live score.
        var displayProgress = _component.GetProgressIdx(_scoreDisplayLocal);
        var targetProgress = _component.GetProgressIdx(_component.Score);

        // Guard clause: Stop the tween when reshape the progress bar.
        if (_scoreDisplayLocal >= stagePoints[^1] || _component.Score <= _scoreDisplayLocal)
        {
            // Returns the panel to Standby when nothing is left to animate: the last stage is
            // already shown or no new score exists.
            _btnPlay.enabled = true;
            _btnMultiplier.ToggleMultiplierButtonFunction(true);
            animatorBtnPlay.Play("Normal");
            animatorBtnMultiplier.Play("Normal");
            _state = EEventPartnerBuildPanelState.Standby;
            maskGo.SetActive(false);
            return;
        }


        // The score needed to finish the stage currently shown; for example, display progress 1
        // reads stagePoints[1].
        var nextProgressScore = stagePoints[displayProgress];
        // The live score stops short of the next threshold, so only a partial fill is needed.
        var progressingToRightBound = nextProgressScore > _component.Score;
        // The live score sits exactly on a threshold and is at or above MaxScore, so the final
        // stage is complete.
        var reachedMaximumScore = nextProgressScore == _component.Score && _component.Score >= _component.MaxScore;
        
        // Always filed the progress while it has something to do, now you can play, but can't rush to the next target
        if (progressingToRightBound)
        {
            // Fills the bar to the live score, then returns the panel to Standby, because no
            // reward is reached in this case.
            var barFillAmount = _component.GetProgress(_component.Score);
            await _bar.DOFillAmount(barFillAmount, _animationScoreAddDuration).AsyncWaitForCompletion();
            _scoreDisplayLocal = _component.Score;
            _btnPlay.enabled = true;
            _btnMultiplier.ToggleMultiplierButtonFunction(true);
            animatorBtnPlay.Play("Normal");
            animatorBtnMultiplier.Play("Normal");
            _state = EEventPartnerBuildPanelState.Standby;
            maskGo.SetActive(false);
            return;
        }


        // Reward slot taken from the bar before it moves; a fill of 0.45 gives slot 2.
        var rewardIdx = (int)floor(_bar.fillAmount / 0.2f);
        if (reachedMaximumScore)
        {
            // Once the maximum is reached, later reward popups no longer drive UpdateTarget.
            _targetUpdateLoopSubscription?.Dispose();
            _targetUpdateLoopSubscription = null;

            // The grand prize uses slot 4 and a full bar, whatever the current fill is.
            rewardIdx = 4;
            _scoreDisplayLocal = nextProgressScore;
            var barFillAmount = 1.0f;
            await _bar.DOFillAmount(barFillAmount, _animationScoreAddDuration).AsyncWaitForCompletion();
            await PlayRewardShineAnimation(rewardIdx);
            _textProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", string.Format("{0}/{1}", rewardList.Count, rewardList.Count));
            // Slides the target list to the final stage's position after the grand prize animation
            // has played.
            await SlideTarget(_component.GetProgressIdx(_component.Score));
            _EvComponentId = _component.ComponentId;
            _EvStageId = targetProgress;
            _EvStagePoint = nextProgressScore;
            _EvPointsOverflow = 0;
            _EvPointsPlayer = _component.ScoreSelf;
            _evPointsTeammate = _component.ScorePartner;
            _EvRewardList = rewardList[^1];
            _evTeammateId = _component.IsPartnerRobot ? "" : _component.PartnerId;
            _evRobotId = _component.IsPartnerRobot ? EventPartnerBot.Id2Idx(_component.PartnerId).ToString() : "";

            // Passing the full count makes the popup use the last entry of the reward list.
            ShowRewardPopupPanel(rewardList, rewardList.Count);

            Debug.Log("<color=#22a6f2>_______________________________________________________________________________</color>");
            Debug.Log($"<color=#22a6f2>component_id: {_EvComponentId}</color>");
            Debug.Log("<color=#22a6f2>teammate_id: " + _evTeammateId + "</color>");
            Debug.Log("<color=#22a6f2>robot_id: " + _evRobotId + "</color>");
            Debug.Log($"<color=#22a6f2>stage_id: {_EvStageId}</color>");
            Debug.Log($"<color=#22a6f2>stage_points: {_EvStagePoint}</color>");
            Debug.Log($"<color=#22a6f2>stage_trigger: {_EvStageTrigger}</color>");
            Debug.Log($"<color=#22a6f2>points_overflow: {_EvPointsOverflow}</color>");
            Debug.Log($"<color=#22a6f2>points_player: {_EvPointsPlayer}</color>");
            Debug.Log($"<color=#22a6f2>points_teammate: {_evPointsTeammate}</color>");
            Debug.Log($"<color=#22a6f2>reward_list: {_EvRewardList}</color>");
            Debug.Log($"<color=#22a6f2>reward_hook: {_EvRewardHook}</color>");
            Debug.Log($"<color=#22a6f2>reward_cash: {_EvRewardCash}</color>");
            Debug.Log("<color=#22a6f2>_______________________________________________________________________________</color>");

            // Disposing the GEvent completes the "event_partners_reward" record for the final
            // stage.
            using (GEvent gevent = GEvent.GameEvent("event_partners_reward"))
            {
                gevent.AddContent("component_id", _EvComponentId)
                    .AddContent("teammate_id", _evTeammateId)
                    .AddContent("robot_id", _evRobotId)
                    .AddContent("stage_id", _EvStageId)
                    .AddContent("stage_points", _EvStagePoint)
                    .AddContent("stage_trigger", _EvStageTrigger)
                    .AddContent("points_overflow", _EvPointsOverflow)
                    .AddContent("points_player", _EvPointsPlayer)
                    .AddContent("points_teammate", _evPointsTeammate)
                    .AddContent("reward_list", _EvRewardList)
                    .AddContent("reward_hook", _EvRewardHook)
                    .AddContent("reward_cash", _EvRewardCash);
            }

            // Switches the panel to the finished view once the last stage has been shown.
            InitByState(true);
            _btnPlay.enabled = true;
            _btnMultiplier.ToggleMultiplierButtonFunction(true);
            animatorBtnPlay.Play("Normal");
            animatorBtnMultiplier.Play("Normal");
            _state = EEventPartnerBuildPanelState.Standby;
            maskGo.SetActive(false);
            return;
        }

        
        
        // Advances the shown score exactly to the crossed threshold; any score left over is
        // handled by the next call.
        _scoreDisplayLocal = nextProgressScore;
        displayProgress = _component.GetProgressIdx(_scoreDisplayLocal);
        var barFillTarget = _component.GetProgress(nextProgressScore);
        await _bar.DOFillAmount(barFillTarget, _animationScoreAddDuration).AsyncWaitForCompletion();
        // Plays the claim animation for the slot computed before the fill, and upgrades the
        // component's visuals.
        await PlayRewardShineAnimation(rewardIdx);
        await SlideTarget(_component.GetProgressIdx(nextProgressScore));

        // displayProgress is now the index after the crossed stage, so the popup shows
        // rewardList[displayProgress - 1].
        ShowRewardPopupPanel(rewardList, displayProgress);

        _EvComponentId = _component.ComponentId;
        _EvStageId = targetProgress;
        _EvStagePoint = nextProgressScore;
        // Overflow is the live score above the crossed threshold, and it is removed from whichever
        // side triggered the stage.
        _EvPointsOverflow = _component.Score - nextProgressScore;
        _EvPointsPlayer = _component.ScoreSelf;
        _evPointsTeammate = _component.ScorePartner;
        // Trigger 1 means the player's own points crossed the stage; otherwise the teammate side
        // is charged with the overflow.
        if (_EvStageTrigger == 1)
        {
            _EvPointsPlayer -= _EvPointsOverflow;
        }
        else
        {
            _evPointsTeammate -= _EvPointsOverflow;
        }

        // An index past the reward list would fail the lookup below, so the analytics step is
        // skipped.
        if (displayProgress >= rewardList.Count)
        {
            Debug.Log("<color=#ffdc7c>Unexpected score add. return</color>");
            return;
        }

        _EvRewardList = rewardList[displayProgress];

        _evTeammateId = _component.IsPartnerRobot ? "" : _component.PartnerId;
        _evRobotId = _component.IsPartnerRobot ? EventPartnerBot.Id2Idx(_component.PartnerId).ToString() : "";
        
        Debug.Log("<color=#22a6f2>_______________________________________________________________________________</color>");
        Debug.Log($"<color=#22a6f2>component_id: {_EvComponentId}</color>");
        Debug.Log("<color=#22a6f2>teammate_id: " + _evTeammateId + "</color>");
        Debug.Log("<color=#22a6f2>robot_id: " + _evRobotId + "</color>");
        Debug.Log($"<color=#22a6f2>stage_id: {_EvStageId}</color>");
        Debug.Log($"<color=#22a6f2>stage_points: {_EvStagePoint}</color>");
        Debug.Log($"<color=#22a6f2>stage_trigger: {_EvStageTrigger}</color>");
        Debug.Log($"<color=#22a6f2>points_overflow: {_EvPointsOverflow}</color>");
        Debug.Log($"<color=#22a6f2>points_player: {_EvPointsPlayer}</color>");
        Debug.Log($"<color=#22a6f2>points_teammate: {_evPointsTeammate}</color>");
        Debug.Log($"<color=#22a6f2>reward_list: {_EvRewardList}</color>");
        Debug.Log($"<color=#22a6f2>reward_hook: {_EvRewardHook}</color>");
        Debug.Log($"<color=#22a6f2>reward_cash: {_EvRewardCash}</color>");
        Debug.Log("<color=#22a6f2>_______________________________________________________________________________</color>");
        
        using (GEvent gevent = GEvent.GameEvent("event_partners_reward"))
        {
            gevent.AddContent("component_id", _EvComponentId)
                .AddContent("teammate_id", _evTeammateId)
                .AddContent("robot_id", _evRobotId)
                .AddContent("stage_id", _EvStageId)
                .AddContent("stage_points", _EvStagePoint)
                .AddContent("stage_trigger", _EvStageTrigger)
                .AddContent("points_overflow", _EvPointsOverflow)
                .AddContent("points_player", _EvPointsPlayer)
                .AddContent("points_teammate", _evPointsTeammate)
                .AddContent("reward_list", _EvRewardList)
                .AddContent("reward_hook", _EvRewardHook)
                .AddContent("reward_cash", _EvRewardCash);
        }
        
        // The label now shows how many stages have been shown, out of the total number of stages.
        _textProgress.text = LocalizationMgr.GetFormatTextValue("UI_CampPanel_9", string.Format("{0}/{1}", displayProgress, rewardList.Count));

        // For a robot partner, its next score action is scheduled after each crossed stage.
        if (_component.IsPartnerRobot)
        {
            _component.ScheduleBotScoreAction();
        }
        
        maskGo.SetActive(false);
    }

    /// <summary>
    /// Plays the claim animation for one reward slot and then waits for it, or for
    /// jiandaRewardPanelPopupDelay when that value is 0 or more.
    /// </summary>
    private async Task PlayRewardShineAnimation(int rewardIdx)
    {
        float barDisplayDelay;
        int progressAmount;
        // Reward animation:
        // If the target is the grand prize.
        if (rewardIdx == rewards.Count - 1)
        {
            // The grand prize animation lives on the item's parent rather than on the item itself.
            var targetAnimation = rewards[rewardIdx].transform.parent.GetComponent<Animation>();
            targetAnimation.Play($"campskyscraper_target");
            barDisplayDelay = targetAnimation.GetClip($"campskyscraper_target").length;
            
            
            progressAmount = _component.GetProgressIdx(_scoreDisplayLocal);
            // The component upgrade is keyed by the stage index of the already advanced
            // _scoreDisplayLocal.
            _context.UpgradeComponent(_component.ComponentIndex, progressAmount);

            
            // The grand prize is marked received only after this wait, while ordinary rewards are
            // marked before their animation.
            await Task.Delay(TimeSpan.FromSeconds(jiandaRewardPanelPopupDelay < 0 ? barDisplayDelay : jiandaRewardPanelPopupDelay));
            rewards[rewardIdx].SetReceived(true);
            return;
        }

        // An ordinary reward shows as received at once, then plays reward_claim from its own
        // Animation component.
        rewards[rewardIdx].SetReceived(true);
        var rewardAnimation = rewards[rewardIdx].gameObject.GetComponent<Animation>();
        rewardAnimation.Play("reward_claim");
        progressAmount = _component.GetProgressIdx(_scoreDisplayLocal);
        _context.UpgradeComponent(_component.ComponentIndex, progressAmount);
        
        barDisplayDelay = rewardAnimation.GetClip("reward_claim").length;
        // A negative configured delay falls back to the length of the reward_claim clip.
        await Task.Delay(TimeSpan.FromSeconds(jiandaRewardPanelPopupDelay < 0 ? barDisplayDelay : jiandaRewardPanelPopupDelay));
    }

    /// <summary>
    /// Shows the rewards around stage idx and slides the list to that stage's stored y position.
    /// </summary>
    private async Task SlideTarget(int idx)
    {
        // 滑动时始终显示存在的奖励是最后两个和最后一个
        rewards[^1].gameObject.SetActive(true);

        // Clamped to 3 so at most the pair {2,3} is shown; idx 2, for example, shows rewards 1 and
        // 2.
        var progress = idx <= 3 ? idx : 3;
        for (int i = 0; i < rewards.Count - 1; i++)
        {
            // Every item except the last is hidden unless it is at the current slot or the one
            // before it; the grand prize stays visible.
            rewards[i].gameObject.SetActive(i == progress || i == progress - 1);
        }

        var rectTransform = targetContentGo.GetComponent<RectTransform>();
        // The distance still to move; idx must stay within the six entries of _targetPositions.
        var deltaDistance = _targetPositions[idx] - rectTransform.anchoredPosition.y;

        // Already within 0.1 units of the target, so no slide tween is started.
        if (Mathf.Abs(deltaDistance) <= 0.1f)
        {
            return;
        }

        // The slide tween lasts 0.5 seconds and is awaited before the reward popup opens.
        var destinationY = rectTransform.localPosition.y + deltaDistance;
        await rectTransform.DOAnchorPosY(destinationY, 0.5f).AsyncWaitForCompletion();
    }

    /// <summary>
    /// Builds the popup item list from the drop table entry of the stage just reached, and totals
    /// the analytics counts.
    /// </summary>
    private void ShowRewardPopupPanel(List<int> rewardList, int displayProgress)
    {
        // displayProgress counts stages reached, so the stage just reached is at displayProgress -
        // 1.
        var stageRewardData = _tables.TbDrop[rewardList[displayProgress-1]];
        _EvRewardHook = 0;
        _EvRewardCash = 0;

        List<ItemData> rewards = new List<ItemData>();
        // Only ids 1001 and 1002 are added to the popup; all other drop entries are skipped here.
        for (int j = 0; j < stageRewardData.DropList.DropCountList.Count; j++)
        {
            var id = stageRewardData.DropList.DropIDList[j];
            var count = stageRewardData.DropList.DropCountList[j];
            // Id 1001 counts go into _EvRewardHook unchanged.
            if (id == 1001)
            {
                _EvRewardHook += count;
                rewards.Add(new ItemData(id, count));
            }
            else if (id == 1002)
            {
                // Id 1002 counts pass through GetExtraCoinMag before they are shown and totalled
                // into _EvRewardCash.
                count = GContext.container.Resolve<PlayerItemData>().GetExtraCoinMag(count);
                _EvRewardCash += count;
                rewards.Add(new ItemData(id, count));
            }
        }

        // The item list is published first, and then a default ShowData is published.
        GContext.Publish<ShowData>(new ShowData(rewards, RewardType.Normal));
        GContext.Publish(default(ShowData));
    }

    /// <summary>
    /// Once Inactive, every Standby check fails, so no spin, replay or target update can start
    /// until Init resets the state.
    /// </summary>
    public void SetStateInactive()
    {
        _state = EEventPartnerBuildPanelState.Inactive;
    }

    /// <summary>
    /// Keeps the piece labels and cost label matched to the current multiplier; the ticket colour
    /// is left unchanged.
    /// </summary>
    private void OnMultiplierChange(EventPartnerMultiplierChange e)
    {
        var stageInfo = _tables.TbEventPartnerMain[_component.RedirectID];
        for (var i = 0; i < _wheelPieces.Length; i++)
        {
            _wheelPieces[i].SetScore(stageInfo.SpinPoint[i] * _btnMultiplier.Multiplier);
        }
        _textPlayCost.text = (stageInfo.SpinRequire * _btnMultiplier.Multiplier).ToString();
    }

    /// <summary>
    /// Releases the aggregator subscriptions, so robot score and multiplier events are ignored
    /// until the next Init.
    /// </summary>
    private void OnDisable()
    {
        fxFinishGo.SetActive(false);
        _disposables?.Dispose();
    }
}
