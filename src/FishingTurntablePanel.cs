/*
 * Runs a 12-cell prize wheel panel: the player draws once per click, or draws repeatedly while the
 * draw button is held, paying either free draws or turntable coupons. The Enter/Exit methods named
 * after each ETurnTableState value are not called anywhere in this class. Init_Enter wires the
 * buttons and ends in Standby, and the click and hold handlers move Standby into SingleDraw or
 * MultiDraw. Each draw runs Draw and then OnStop. Draw picks the cell, waits for the coupon sync
 * while spinning, then slows down onto the cell. OnStop grants the reward, animates the level
 * progress, rebuilds the wheel after a level-up and returns the state to Standby. The shared
 * fields selectedIndex, curSelectedIndex, selectedDrop and selectedReward carry the chosen cell
 * from Draw into OnStop, so the two must run in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using Game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Profiling;
using UnityEngine.UI;
using asap.core;
using PlayFab;
using cfg;
using game;
using Spine.Unity;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.playfab.async;


public class FishingTurntablePanel : BasePanel
{
    private Tables _tables;
    private FishingEventData _fishingEventData;

    private CanvasGroup canvasGroup;
    public Button btn_close;
    public Button btn_nextLevelInfo;
    public Button btn_Info;
    public UIButton btn_draw;
    PointerEventData _eventButtonDraw;

    /// <summary>
    /// Full-screen blocker that is shown only for single draws, from the start of Draw until near
    /// the end of OnStop.
    /// </summary>
    private Button stopClick;

    /// <summary>
    /// Passed to UpdateWheel, AddIncreaseScore, the analytics event and every reward cell's
    /// display. Drops of Type 9 use 1 instead.
    /// </summary>
    private int multiplier = 1;

    public float gradeUp_time = 1f;
    private Button btn_levelUp;
    private TMP_Text text_ticket;
    private TMP_Text text_title;
    private TMP_Text text_time;
    private TMP_Text text_level;
    private TMP_Text text_progress;
    private Image bar;
    private Image Bg;
    private TMP_Text text_draw;
    GameCore.Timer timer;
    /// <summary>
    /// Reward cells in wheel order, filled from reward1 to reward12, so list index i matches
    /// wheelDrops[i].
    /// </summary>
    List<TurntableRewardItem> rewards;
    GameObject selected;
    /// <summary>
    /// Table rows for the current wheel level, one per cell. These are rebuilt by SetTurntableData
    /// and again after a level-up in OnStop.
    /// </summary>
    List<WheelDrop> wheelDrops;

    /// <summary>
    /// 在当前模式下进行多抽时的动画速度倍数
    /// </summary>
    float _multiDrawAnimationDelayMultiplier = 1f;

    public WheelLevel wheelLevel;
    TurntableRewardItem selectedReward;

    /// <summary>
    /// Chooses between free draws (ExtraWeight, ExtraDropID) and paid draws (Weight, DropID, coupon
    /// cost). Writing it through IsFree also flags a background transition.
    /// </summary>
    public bool isFree = false;

    GameObject ticket;
    GameObject levelUp;
    GameObject wheelBg;
    GameObject wheelBg_free;
    GameObject bg;
    GameObject bg_free;
    Animation gradeAnimation;
    Animation barAnimation;
    /// <summary>
    /// Set by the IsFree setter when the mode flips, and cleared in OnStop after the change effect
    /// has played.
    /// </summary>
    bool needTransition = false;
    /// <summary>
    /// 格子真正停下来的下标
    /// </summary>
    int selectedIndex = 0;
    
    /// <summary>
    /// Holds Draw's spin loop until ConsumeOnPlayfab finishes. Draw sets it to true directly for
    /// draws that cost nothing.
    /// </summary>
    bool isDataSynced = false;

    /// <summary>
    /// Index of the cell chosen for the current draw. Draw writes it and OnStop reads it.
    /// </summary>
    int curSelectedIndex = 0;
    WheelDrop selectedDrop;
    Coroutine drew;
    SkeletonGraphic skeletonGraphic;
    RewardItemNew rewardItemNew;
    GameObject fx_ui_fishingturntable_npc_01;
    GameObject fx_ui_fishingturntable_change_01;
    GameObject fx_ui_fishingturntable_dengdai_01;
    GameObject fx_ui_fishingturntable_dengdai_02;
    Animation turntable;
    Button ad_btn;

    /// <summary>
    /// 分别为一二三号动画播放语音前的延迟（秒）
    /// </summary>
    float[] spineTimer = new float[] { 0, 0, 2.1F };

    [SerializeField] private Animator _animatorDrawButton = default;

    /// <summary>
    /// During multi draws this is how long the level-up overlay stays before OnStop hides it. It is
    /// divided by 1000 to get seconds.
    /// </summary>
    [SerializeField] private float _lvlUpDurationInMilliseconds;

    /// <summary>
    /// Counts from 1 up to a cap of 5 over consecutive multi draws, and each step shortens the spin
    /// interval.
    /// </summary>
    private int _multiDrawAnimationSpeedStage;

    /// <summary>
    /// Number of full 12-cell laps the highlight makes after the sync, before it stops on the
    /// chosen cell.
    /// </summary>
    private int rc;

    /// <summary>
    /// Seconds between highlight steps for the current draw, set in Draw before any spinning
    /// starts.
    /// </summary>
    private float interval;

    #region 黑箱状态机

    /// <summary>
    /// The machine that drives the panel, switched between states through SetState.
    /// </summary>
    class FSM: AFSM<ETurnTableState>
    {
        
    }

    /// <summary>
    /// Default is never set here. Init runs once from Start, and Standby is the only state in which
    /// a draw may start or the panel may close.
    /// </summary>
    enum ETurnTableState
    {
        Default,
        Init,
        
        Standby,
        SingleDraw,
        MultiDraw,
    }

    private FSM _sm;

    private FSMHandler<AFSM<ETurnTableState>, ETurnTableState> _smHandler;

    /// <summary>
    /// A new source is created on entering each draw state and disposed on its exit. ClickDraw
    /// cancels it to end a multi draw.
    /// </summary>
    private CancellationTokenSource _drawCTS;

    #endregion

    #region 转盘转动参数

    /// <summary>
    /// These intervals are the base seconds per highlight step. The multi interval is scaled down
    /// further by _multiDrawAnimationDelayMultiplier.
    /// </summary>
    [SerializeField] private float _spinIntervalSingle = 0.07F;
    [SerializeField] private float _spinIntervalMulti = 0.07F;

    [SerializeField] private int _spinRoundCountSingle = 1;
    /// <summary>
    /// Number of final steps that get slower. Each of the steps after the fast point waits interval
    /// times its distance past that point.
    /// </summary>
    [SerializeField] private int _slowCountSingle = 4;

    #endregion

    /// <summary>
    /// Kept apart from disposables and disposed by hand in OnDestroy.
    /// </summary>
    private IDisposable ContinueDisposable;
    /// <summary>
    /// Caches every child reference by hierarchy path, so renaming a child in the prefab breaks
    /// these lookups.
    /// </summary>
    void Awake()
    {
        //cotainer
        _tables = GContext.container.Resolve<Tables>();
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        canvasGroup = GetComponent<CanvasGroup>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_nextLevelInfo = transform.Find("root/turntable/btn_questionmark").GetComponent<Button>();
        btn_Info = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        btn_draw = transform.Find("root/turntable/btn_draw/btn_green").GetComponent<UIButton>();
        stopClick = transform.Find("StopClick").GetComponent<Button>();
        btn_levelUp = transform.Find("levelup").GetComponent<Button>();
        text_ticket = transform.Find("root/turntable/icon_ticket/text_num").GetComponent<TMP_Text>();
        text_title = transform.Find("root/title/text_title").GetComponent<TMP_Text>();
        text_time = transform.Find("root/title/text_time").GetComponent<TMP_Text>();
        text_level = transform.Find("root/turntable/grade/text_level").GetComponent<TMP_Text>();
        text_progress = transform.Find("root/turntable/bg_bar/text_progress").GetComponent<TMP_Text>();
        text_draw = transform.Find("root/turntable/btn_draw/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        bar = transform.Find("root/turntable/bg_bar/bar").GetComponent<Image>();
        levelUp = transform.Find("levelup").gameObject;
        ticket = transform.Find("top_area/resource/icon_ticket").gameObject;
        wheelBg = transform.Find("root/turntable/bg").gameObject;
        Bg = transform.Find("bg").GetComponent<Image>();
        wheelBg_free = transform.Find("root/turntable/bg_free").gameObject;
        bg = transform.Find("bg").gameObject;
        bg_free = transform.Find("bg_free").gameObject;

        rewards = new List<TurntableRewardItem>();
        // The wheel always has exactly 12 cells. Draw, OnStop and UpdateRewardsShow all index and
        // wrap using 12.
        for (int i = 1; i <= 12; i++)
        {
            rewards.Add(transform.Find($"root/turntable/reward{i}").GetComponent<TurntableRewardItem>());
        }
        selected = transform.Find("root/turntable/selected").gameObject;
        wheelDrops = new List<WheelDrop>();
        gradeAnimation = transform.Find("root/turntable/grade").GetComponent<Animation>();
        barAnimation = transform.Find("root/turntable/bg_bar").GetComponent<Animation>();
        // Lets the guide system check whether a tutorial should start now that this panel exists.
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("FishingTurntablePanel");
        stopClick.gameObject.SetActive(false);
        skeletonGraphic = transform.Find("root/turntable/mask/npc").GetComponent<SkeletonGraphic>();
        rewardItemNew = transform.Find("root/reward/reward").GetComponent<RewardItemNew>();
        fx_ui_fishingturntable_npc_01 = transform.Find("root/turntable/mask/npc/fx_ui_fishingturntable_npc_01").gameObject;
        fx_ui_fishingturntable_change_01 = transform.Find("root/fx_ui_fishingturntable_change_01").gameObject;
        fx_ui_fishingturntable_dengdai_01 = transform.Find("root/turntable/fx_ui_fishingturntable_dengdai_01").gameObject;
        fx_ui_fishingturntable_dengdai_02 = transform.Find("root/turntable/fx_ui_fishingturntable_dengdai_02").gameObject;
        turntable = transform.Find("root/turntable").GetComponent<Animation>();
        ad_btn = transform.Find("root/turntable/btn_advert").GetComponent<Button>();
    }

    protected override void Start()
    {
        _sm = new FSM();
        _smHandler = new FSMHandler<AFSM<ETurnTableState>, ETurnTableState>(this, _sm);

        // Entering Init runs Init_Enter, which finishes by switching to Standby.
        _sm.SetState(ETurnTableState.Init);
    }
    /// <summary>
    /// Runs once per panel. It refreshes the turntable data before reading freecount and
    /// wheelLevel, then binds the UI and puts the wheel into its first state.
    /// </summary>
    private void Init_Enter()
    {
        _fishingEventData.CheckTurntable();
        GContext.container.Resolve<PlayerShopData>().SetTurntableMag();
        // The base Start runs here, not in the overridden Start.
        base.Start();
        // When resource 1004 is added, the coupon counter is redrawn.
        GContext.OnEvent<ResAddEvent>().
            Where(x=>x.id == 1004).
            Subscribe(x =>
            {
                AddAnim();
            })
            .AddTo(disposables);
        btn_close.OnClickAsObservable().
            Subscribe(x =>
            {
                // Closing is ignored during a draw, so the panel cannot be destroyed while a spin
                // coroutine still uses it.
                if (_sm.State != ETurnTableState.Standby)
                {
                    return;
                }
                // This stops further clicks while the panel is being destroyed.
                canvasGroup.blocksRaycasts = false;
                GContext.Publish<RestartShowHomeUIEvent>(new RestartShowHomeUIEvent());
                UIManager.Instance.DestroyUI(UITypes.FishingTurntablePanel);
              
            })
            .AddTo(disposables);
        btn_nextLevelInfo.OnClickAsObservable().Subscribe(async x =>
        {
            // The button is disabled until ShowUI's task completes, which prevents opening the
            // popup twice.
            btn_nextLevelInfo.enabled = false;
            await UIManager.Instance.ShowUI(UITypes.TurntableRewardInfoPopupPanel);
            btn_nextLevelInfo.enabled = true;
        }).AddTo(disposables);
        btn_Info.OnClickAsObservable().Subscribe(async x =>
        {
            btn_Info.enabled = false;
            await UIManager.Instance.ShowUI(UITypes.FishingTurntableInfoPopupPanel);
            btn_Info.enabled = true;
        }).AddTo(disposables);

        btn_draw.onLongPress.AddListener(HoldDraw);
        btn_draw.onClick.AddListener(ClickDraw);

        btn_levelUp.onClick.AddListener(() =>
        {
            levelUp.SetActive(false);
        });

        selected.SetActive(false);
        levelUp.SetActive(false);

        // isFree is assigned directly, not through IsFree, so opening the panel does not trigger a
        // transition effect.
        isFree = _fishingEventData.freecount > 0;
        fx_ui_fishingturntable_dengdai_01.SetActive(true);
        // With init true, Init also sets up the progress bar from the saved level count.
        Init(true);
        SetMulti();
        SetEndTime();
        
        ad_btn.onClick.AddListener(()=>
        {
            UIManager.Instance.ShowUI(UITypes.TurntableAdPopupPanel);
        });
        // The event subscription that follows resumes a multi draw held in OnStop's pause loop by
        // clearing doPauseMultiDraw.
        _sm.SetState(ETurnTableState.Standby);

        //收到继续多抽的事件时恢复被暂停的多抽
        ContinueDisposable = GContext.OnEvent<FishingTurnTableContinueMultiDraw>().Subscribe(_ =>
        {
            ContinueMultiDraw();
        });
    }

    #region 摇杆状态机

    /// <summary>
    /// Resets the draw button's animator to its idle look whenever the wheel goes back to Standby.
    /// </summary>
    private void Standby_Enter()
    {
        _animatorDrawButton.Play("Normal");
    }

    private void SingleDraw_Enter()
    {
        _drawCTS = new CancellationTokenSource();
        
        // The task is discarded on purpose. State changes inside Draw and OnStop end the draw.
        _ = TrySingleDraw(_drawCTS.Token);
    }

    private async Task TrySingleDraw(CancellationToken t)
    {
        var drawResult = await Draw(t);
        // This matches only a boxed false, which Draw yields when coupons run short. In that case
        // OnStop is skipped and the wheel returns to Standby.
        if (drawResult is bool b and false)
        {
            _sm.SetState(ETurnTableState.Standby);
            return;
        }
        await OnStop(t);
    }

    /// <summary>
    /// Runs when OnStop moves the state to Standby.
    /// </summary>
    private void SingleDraw_Exit()
    {
        _drawCTS?.Dispose();
    }
    
    private void MultiDraw_Enter()
    {
        _drawCTS = new CancellationTokenSource();
        
        _ = MultiDrawAsync(_drawCTS.Token);
    }

    private void MultiDraw_Exit()
    {
        _drawCTS?.Dispose();
    }
    
    /// <summary>
    /// Draws back to back until some step leaves MultiDraw, either OnStop after a cancel or a
    /// failed Draw.
    /// </summary>
    private async Task MultiDrawAsync(CancellationToken t)
    {
        _multiDrawAnimationSpeedStage = 0;
        _multiDrawAnimationDelayMultiplier = 1F;
        
        // The state is checked only between draws, so the current draw always finishes first.
        while (_sm.State == ETurnTableState.MultiDraw)
        {
            if (_multiDrawAnimationSpeedStage < 5)
            {
                _multiDrawAnimationSpeedStage++;
                // For example, if WheelPerTime were 0.1, stages 1 to 5 would give multipliers of
                // 0.9, 0.8, 0.7, 0.6 and 0.5, and the multiplier would stay at 0.5 after that.
                _multiDrawAnimationDelayMultiplier = 1F - _tables.TbGlobalConfig.WheelPerTime * _multiDrawAnimationSpeedStage;
            }
            var drawResult = await Draw(t);
            if (drawResult is bool b and false)
            {
                _sm.SetState(ETurnTableState.Standby);
                break;
            } 
            await OnStop(t);
        }
        _multiDrawAnimationDelayMultiplier = 1F;
    }
    
    void ClickDraw()
    {
        _animatorDrawButton.Play("clicked");

        switch (_sm.State)
        {
            //此时是多抽状态
            case ETurnTableState.MultiDraw: 
            {
                // Within this class the token is read only at the end of OnStop. The draw already
                // running finishes, and then the state returns to Standby.
                _drawCTS.Cancel(); //这将会打断当前进行中的处理
                break;
            }
            case ETurnTableState.Standby: // 常规的单点按钮来抽一张
            {
                // On a free wheel a draw needs a free count left. A paid wheel always starts the
                // draw, and Draw checks the coupons.
                if (!isFree || _fishingEventData.freecount > 0)
                {
                    _sm.SetState(ETurnTableState.SingleDraw);   
                }
                break;
            }
        }
    }

    void HoldDraw()
    {
        // A long press starts repeated draws only from Standby, with the same free-count rule as a
        // click.
        if (_sm.State == ETurnTableState.Standby && (!isFree || _fishingEventData.freecount > 0))
        {
            _animatorDrawButton.Play("Selected");

            _sm.SetState(ETurnTableState.MultiDraw);
        }
    }
    
    #endregion
    
    /// <summary>
    /// Swaps the two waiting effects for 2.5 seconds and then swaps them back.
    /// </summary>
    private async void ChangeDengdai()
    {
        fx_ui_fishingturntable_dengdai_01.SetActive(false);
        fx_ui_fishingturntable_dengdai_02.SetActive(true);
        await Awaiters.Seconds(2.5f);

        fx_ui_fishingturntable_dengdai_01.SetActive(true);
        fx_ui_fishingturntable_dengdai_02.SetActive(false);

    }

    /// <summary>
    /// Plays Celebrate0{index} once, then loops Idle01. The check after the await skips the idle if
    /// the skeleton was destroyed in the meantime.
    /// </summary>
    private async void PlayIdle(int index)
    {
        skeletonGraphic.AnimationState.SetAnimation(0, string.Format("Celebrate0{0}", index), false);
        await Awaiters.Seconds(skeletonGraphic.AnimationState.GetCurrent(0).Animation.Duration);

        if (skeletonGraphic)
        {
            skeletonGraphic.AnimationState.SetAnimation(0, "Idle01", true);
        }
    }

    /// <summary>
    /// 播放spine动画时播放语音
    /// </summary>
    /// <param name="index"></param>
    private async void PlaySpineSound(int index)
    {
        // index is 1-based, so index 3 reads spineTimer[2] and waits 2.1 seconds before publishing
        // audio_ui_turntable_npc_3.
        await Awaiters.Seconds(spineTimer[index-1]);
        GContext.Publish(new EventUISound($"audio_ui_turntable_npc_{index}"));

    }

    /// <summary>
    /// Picks the cell, spins while the coupon spend syncs, then steps the highlight through the
    /// laps to the cell just before the chosen one. OnStop highlights the chosen cell itself. The
    /// token parameter is not read here.
    /// </summary>
    public IEnumerator Draw(CancellationToken t)
    {
        int CostNumber = 0;
        // A free draw spends its count at once and never takes the coupon sync path, because
        // CostNumber stays 0.
        if (isFree)
        {
            _fishingEventData.AddFreecount(-1);
            text_draw.text = LocalizationMgr.GetFormatTextValue("UI_TurntableInfoPopupPanel_5", _fishingEventData.freecount);
        }
        else
        {
            CostNumber = wheelLevel.CostNumber;
            if ((int)GContext.container.Resolve<PlayerShopData>().TurntableCoupon < CostNumber)
            {
                UIManager.Instance.ShowUI(UITypes.LackOfTicketPopupPanel);
                SetmaxMulti();
                // This false is what TrySingleDraw and MultiDrawAsync test for to return to
                // Standby without running OnStop.
                yield return false;
                yield break;
            }
        }


        if (_sm.State == ETurnTableState.SingleDraw)
        {
            stopClick.gameObject.SetActive(true);
        }

        //判断是否是初始化序列里的结果

        //正常的抽奖流程
        var seqList = _tables.TbWheelInitSeq.DataList;
        selectedDrop = null;
        selectedReward = null;
        curSelectedIndex = 0;
        // Until WheelOperateCount passes the end of TbWheelInitSeq, the result comes from that
        // fixed sequence. After that it is a weighted random pick.
        if (_fishingEventData.WheelOperateCount >= seqList.Count)
        {
            int Weight = 0;
            for (int i = 0; i < wheelDrops.Count; i++)
            {
                var item = wheelDrops[i];
                Weight += isFree ? item.ExtraWeight : item.Weight;
            }
            // Random.Range with ints excludes the upper bound. For example, with weights 10, 30
            // and 60 the total is 100. A value of 35 passes 10, is below 40, and so picks index 1.
            int value = UnityEngine.Random.Range(0, Weight);
            int temp = 0;
            for (int i = 0; i < 12; i++)
            {
                var item = wheelDrops[i];
                temp += isFree ? item.ExtraWeight : item.Weight;
                if (value < temp)
                {
                    selectedDrop = item;
                    selectedReward = rewards[i];
                    curSelectedIndex = i;
                    break;
                }
            }
        }
        else
        {
            // WheelSeq is used as a cell index, so it must be between 0 and 11.
            curSelectedIndex = seqList[_fishingEventData.WheelOperateCount].WheelSeq;
            selectedDrop = wheelDrops[curSelectedIndex];
            selectedReward = rewards[curSelectedIndex];
        }

        var pos = selectedReward.transform.position;
        //播放动画
        if (_sm.State == ETurnTableState.SingleDraw)
        {
            rc = _spinRoundCountSingle;
            interval = _spinIntervalSingle;
        }
        else
        {
            // Multi draws use the same lap count as single draws. Only the interval is scaled.
            rc = _spinRoundCountSingle;
            interval = _spinIntervalMulti * _multiDrawAnimationDelayMultiplier;
        }

        if (selectedDrop == null)
        {
            Debug.LogError($"Selected Drop is null. Current selected index: {curSelectedIndex}");
            yield break;
        }
        
        isDataSynced = false;
        if (CostNumber > 0)
        {
            // While the spend syncs, the loop below keeps moving the highlight one cell per
            // interval. The number of extra steps depends on how long the sync takes.
            DoConsume();
        }
        else
        {
            isDataSynced = true;
        }
        while (!isDataSynced)
        { 
            selectedIndex++;
            selectedIndex %= 12;
            rewards[selectedIndex].OnSelect();
            yield return new WaitForSeconds(interval);
        }
   
        GContext.container.Resolve<PlayerShopData>().RewardTurntableRoll(CostNumber);
        UpdateTicketCount();
        /* 抽奖完成 对抽到的物体进行操作 */
        _fishingEventData.UpdateWheel(isFree ? selectedDrop.ExtraDropID : selectedDrop.DropID, selectedDrop.Type == 9?  1: multiplier);
        // The slowdown path starts one cell after where the sync loop stopped. Here d =
        // (curSelectedIndex - final + 12) % 12 is the forward distance to the target.
        var final = (selectedIndex + 1) % 12;
        // For example, with selectedIndex 10, curSelectedIndex 2, rc 1 and _slowCountSingle 4,
        // final is 11, d is 3, end is 26 and fast is 22. Steps 11 to 22 wait interval, and steps
        // 23 to 25 wait 1, 2 and 3 times interval. The last step lands on cell 1, and OnStop then
        // selects cell 2.
        var end = final + 12 * rc + (curSelectedIndex - final + 12) % 12;
        var fast = end - _slowCountSingle;

        for (int i = final; i < end; ++i)
        {
            if (i <= fast)
            {
                yield return new WaitForSeconds(interval);
            }
            else
            {
                var time = interval * (i - fast);
                yield return new WaitForSeconds(time);
            }
            GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            rewards[i % 12].OnSelect();
        }
        
        yield return new WaitForSeconds(0.5f);
        // This clears any click handlers added to the blocker for the draw that has ended.
        stopClick.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// When offline, the popup's callbacks call this again. The spin loop in Draw keeps turning
    /// until a sync finishes.
    /// </summary>
    private void DoConsume()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            NoInternet();
            return;
        }
        ConsumeOnPlayfab();
    }

    private async void ConsumeOnPlayfab()
    {
        // Uploads the coupon balance minus the level cost under the TurntableRoll key.
        bool isSuccess = await PlayFabMgr.Instance.SyncDataImmidiate("TurntableRoll", ((int)GContext.container.Resolve<PlayerShopData>().TurntableCoupon - wheelLevel.CostNumber).ToString()); 
        Debug.Log($"[FishingTurntablePanel::ConsumeOnPlayfab] {isSuccess}");
        // This is set whatever isSuccess is, so the spin always proceeds once the call returns.
        isDataSynced = true;
    }

    private async void NoInternet()
    {
        GameObject noticeConfirmPanel = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var panel = noticeConfirmPanel.GetComponent<NoticeConfirmPopupPanel>();
        string desc = LocalizationMgr.GetText("UI_FishingReconnectPanel_101003");
        string confirmButtonText = LocalizationMgr.GetText("UI_FishingRewardPanel_101022");
        string title = LocalizationMgr.GetText("UI_FishingReconnectPanel_101002");
        // Both callbacks passed to the popup retry the spend.
        panel.Init(1, title, desc, () => 
        {
            DoConsume();
        }, null, () =>
        {
            DoConsume();
        }, confirmButtonText);
    }

    /// <summary>
    /// Grants the drop Draw chose and plays its celebration. It then animates level progress,
    /// rebuilds the wheel on a level-up and decides whether the state returns to Standby. Its
    /// result is true, except that a single draw yields false first.
    /// </summary>
    private IEnumerator OnStop(CancellationToken t)
    {
        selectedReward.OnSelect();
        // The next draw's spin begins from the cell where this one stopped.
        selectedIndex = curSelectedIndex;
        selected.transform.position = rewards[curSelectedIndex].transform.position;
        selected.SetActive(true);
        int dropId;
        if (isFree)
        {
            dropId = selectedDrop.ExtraDropID;
        }
        else
        {
            dropId = selectedDrop.DropID;
        }
        // Called with false, this returns the reward data that the analytics and the reward popup
        // use. Draw's earlier call omits the flag.
        var data = _fishingEventData.UpdateWheel(dropId, selectedDrop.Type == 9 ? 1: multiplier, false);
        using (var gEvt = GEvent.GameEvent("roll_event",false))
        {
            // The roll_event analytics record gets the multiplier, the drop Type and the wheel
            // level. It also gets the reward count under reward_hook for item 1001 or reward_cash
            // for item 1002.
            gEvt.AddContent("fish_multiple", multiplier).AddContent("gear_info", selectedDrop.Type).AddContent("level_info",wheelLevel.Level);
            if (data != null)
            {
                if (data.id == 1001)
                {
                    gEvt.AddContent("reward_hook", data.count);
                }
                else if (data.id == 1002)
                {
                    gEvt.AddContent("reward_cash", data.count);
                }
            }
            
        }
        _fishingEventData.AddIncreaseScore(selectedDrop.Point, multiplier);
        if (selectedDrop.Type == 1)
        {
            ChangeDengdai();
            PlayIdle(2);
            yield return new WaitForSeconds(2F);
            var panel = UIManager.Instance.ShowUI(UITypes.TurntableRewardPopupPanel);
            yield return panel.AsIEnumerator();
            // OnStop waits below only when the stop was on cell 3 or 9. It continues once
            // FishingTurnTableContinueMultiDraw clears this flag.
            doPauseMultiDraw = true;
            GContext.Publish(new ShowTurntableData(data));
            while (curSelectedIndex is 3 or 9 && doPauseMultiDraw)
            {
                yield return null;
            }
        }
        else if (selectedDrop.Type == 9)
        {
            ChangeDengdai();
            PlayIdle(3);
            // Turning the effect off and then on restarts it from the beginning.
            fx_ui_fishingturntable_npc_01.SetActive(false);
            fx_ui_fishingturntable_npc_01.SetActive(true);
            yield return new WaitForSeconds(3F);
        }
        else
        {
            PlayIdle(1);
            yield return TaskExtensions.AsIEnumerator(selectedReward.ShowReward(rewardItemNew));
        }

        // AddProgress shows levelUp only after at least one level has been passed, and the check
        // below depends on that.
        yield return StartCoroutine(AddProgress());

        // This can set needTransition, which the block further down consumes.
        IsFree = _fishingEventData.freecount > 0;

        if (levelUp.activeSelf)
        {
            // A single draw waits for the player to close the overlay through btn_levelUp. A multi
            // draw closes it by itself after the set duration.
            if (_sm.State == ETurnTableState.SingleDraw)
            {
                yield return new WaitUntil(() => !levelUp.activeSelf);
            }
            else
            {
                yield return new WaitForSeconds(_lvlUpDurationInMilliseconds / 1000f);
                levelUp.SetActive(false);
            }
            turntable.Play();
            yield return Awaiters.Seconds(2.75f);
            wheelLevel = _fishingEventData.wheelLevel;
            wheelDrops.Clear();
            // Rebuilds the cells for the new level, about 0.085 seconds apart, so they appear one
            // after another.
            for (int i = 0; i < 12; i++)
            {
                wheelDrops.Add(_tables.TbWheelDrop.Get(wheelLevel.WheelDrop[i]));
                rewards[i].wheelDrop = wheelDrops[i];
                rewards[i].Init(isFree);
                yield return Awaiters.Seconds(0.08485f);
            }
        }
        if (needTransition)
        {
            fx_ui_fishingturntable_change_01.SetActive(false);
            fx_ui_fishingturntable_change_01.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            needTransition = false;
        }

        stopClick.gameObject.SetActive(false);
        // No argument is passed, so the progress bar that AddProgress animated is left as it is.
        Init();
        
        // 判断剩余门票是否满足下一抽
        int nextTurnTake = wheelLevel.CostNumber;
        // Warns before the next draw rather than waiting for Draw to refuse it.
        if ((int)GContext.container.Resolve<PlayerShopData>().TurntableCoupon < nextTurnTake)
        {
            UIManager.Instance.ShowUI(UITypes.LackOfTicketPopupPanel);
        }

        if (_sm.State == ETurnTableState.SingleDraw)
        {
            _sm.SetState(ETurnTableState.Standby);
            yield return false;
        } else if (_sm.State == ETurnTableState.MultiDraw && t.IsCancellationRequested)
        {
            // In a multi draw, a cancel from ClickDraw is handled here. Leaving MultiDraw also
            // ends MultiDrawAsync's loop.
            _sm.SetState(ETurnTableState.Standby);
        }

        yield return true;
    }
    /// <summary>
    /// Holds a multi draw in OnStop's wait loop after a Type 1 reward on cell 3 or 9, until
    /// ContinueMultiDraw clears it.
    /// </summary>
    bool doPauseMultiDraw = false;

    private void ContinueMultiDraw()
    {
        doPauseMultiDraw = false;
    }
    /// <summary>
    /// Switches the title, backgrounds and draw label between the free and paid looks. It then
    /// reloads the level and its cells and redraws the coupon counter. Only with init true does it
    /// also set up the progress bar.
    /// </summary>
    void Init(bool init = false)
    {
        selected.SetActive(false);
        if (isFree)
        {
            text_title.text = LocalizationMgr.GetText(_fishingEventData.wheelInit.SpecialTitle_l10n_key);
            ticket.SetActive(false);
            wheelBg_free.SetActive(true);
            wheelBg.SetActive(false);
            bg.SetActive(false);
            bg_free.SetActive(true);
            text_draw.text = LocalizationMgr.GetFormatTextValue("UI_TurntableInfoPopupPanel_5", _fishingEventData.freecount);
        }
        else
        {
            text_title.text = LocalizationMgr.GetText(_fishingEventData.wheelInit.Title_l10n_key);
            text_draw.text = LocalizationMgr.GetText("UI_TurntableInfoPopupPanel_4");
            ticket.SetActive(true);
            wheelBg_free.SetActive(false);
            wheelBg.SetActive(true);
            bg.SetActive(true);
            bg_free.SetActive(false);
        }

        wheelLevel = _fishingEventData.wheelLevel;
        if (wheelLevel != null)
        {
            text_level.text = wheelLevel.Level.ToString();
            //跳级
            if (init)
            {
                // A NextLevel of -1, or one equal to the current level, marks the top level, shown
                // as a full bar labelled MAX.
                if (wheelLevel.NextLevel == -1 || wheelLevel.NextLevel == wheelLevel.Level)
                {
                    bar.fillAmount = 1;
                    text_progress.text = "MAX";
                }
                else
                {
                    int curCount = _fishingEventData.GetWheelLevelCount(wheelLevel.Level);
                    // For example, 30 points on a level that needs 120 gives a fill of 0.25 and
                    // the label "30/120".
                    bar.fillAmount = curCount / (float)wheelLevel.NextLevelPoint;
                    text_progress.text = string.Format("{0}/{1}", curCount, wheelLevel.NextLevelPoint);
                }
            }
            SetTurntableData();
        }
        else
        {
            Debug.LogError("wheelLevel is null");
        }
        UpdateTicketCount();

    }
    /// <summary>
    /// 设置转盘数据
    /// </summary>
    public void SetTurntableData()
    {
        // Calls TbWheelDrop.Get with wheelLevel.WheelDrop[0] through [11], so WheelDrop needs at
        // least 12 entries.
        wheelDrops.Clear();
        for (int i = 0; i < 12; i++)
        {
            wheelDrops.Add(_tables.TbWheelDrop.Get(wheelLevel.WheelDrop[i]));
            rewards[i].wheelDrop = wheelDrops[i];
            rewards[i].Init(isFree);
        }
    }

    private void SetEndTime()
    {
        if (timer == null)
        {
            // The timer runs for the seconds left until the event ends.
            var endTime = _fishingEventData.GetTurntableEndTime();
            var totalSpan = (endTime - ZZTimeHelper.UtcNow().UtcNowOffset()).TotalSeconds;
            timer = this.AttachTimer((float)totalSpan, null, elapsed =>
            {
                var span = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                this.text_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_reset", ConvertTools.ConvertTime2(span.Days, span.Hours, span.Minutes, span.Seconds));
                // The panel closes itself once the remaining time reaches zero.
                if (span.TotalSeconds <= 0)
                {
                    UIManager.Instance.DestroyUI(UITypes.FishingTurntablePanel);
                }
            },  false, true);
        }
    }
    void SetMulti()
    {
        UpdateRewardsShow();
    }

    void OnclickMagnification()
    {
        UpdateRewardsShow();
    }

    void SetShowMagnification()
    {

    }
    bool IsMaxMagnification()
    {
        return GContext.container.Resolve<PlayerShopData>().IsMaxMagnification();
    }

    void SetmaxMulti()
    {
        UpdateRewardsShow();
    }

    /// <summary>
    /// Pushes the current multiplier into all 12 cells and refreshes their display.
    /// </summary>
    void UpdateRewardsShow()
    {
        for (int i = 0; i < 12; i++)
        {
            rewards[i].rewardMulti = multiplier;
            rewards[i].UpDisplay();
        }
    }
    /// <summary>
    /// Only a real change of mode flags needTransition, so setting the same value again does
    /// nothing.
    /// </summary>
    public bool IsFree
    {
        get
        {
            return isFree;
        }
        set
        {
            if (isFree != value)
            {
                isFree = value;
                needTransition = true;
            }
        }
    }

    /// <summary>
    /// Animates the bar toward the points saved for the current level, passing through every full
    /// level on the way. It reassigns wheelLevel to each next level from TbWheelLevel, and it shows
    /// the level-up overlay only if at least one level was passed.
    /// </summary>
    IEnumerator AddProgress()
    {
        if (wheelLevel.NextLevel == -1 || wheelLevel.NextLevel == wheelLevel.Level)
        {
            bar.fillAmount = 1;
            text_progress.text = "MAX";
            yield break;
        }
        gradeAnimation.Play();
        yield return new WaitForSeconds(gradeAnimation.clip.length);
        int curCount = _fishingEventData.GetWheelLevelCount(wheelLevel.Level);
        float fill = curCount / (float)wheelLevel.NextLevelPoint;

        // Without a level-up, the number counts up from the value shown before the slash to the
        // new total, in step with the bar.
        if (fill < 1)
        {
            bar.DOFillAmount(fill, gradeUp_time);
            DOTween.To(() => { return Int32.Parse(text_progress.text.Split('/')[0]); },
                                       (x) => { text_progress.text = string.Format("{0}/{1}", x, wheelLevel.NextLevelPoint); },
                                       curCount, gradeUp_time);
            yield break;
        }

        // Each pass fills the bar, takes NextLevelPoint off the count and moves to the next level.
        // For example, 150 points on a level needing 120 fills once and leaves 30. If the next
        // level needs 200, the fill becomes 0.15 and the loop ends.
        while (fill >= 1)
        {
            text_level.text = wheelLevel.Level.ToString();
            // A bar left full by the previous pass is emptied before it fills again.
            if (bar.fillAmount == 1)
            {
                bar.fillAmount = 0;
                text_progress.text = string.Format("{0}/{1}", 0, wheelLevel.NextLevelPoint);
            }
            bar.DOFillAmount(1, gradeUp_time);
            DOTween.To(() => { return Int32.Parse(text_progress.text.Split('/')[0]); },
                                       (x) => { text_progress.text = string.Format("{0}/{1}", x, wheelLevel.NextLevelPoint); },
                                       wheelLevel.NextLevelPoint, gradeUp_time);
            yield return new WaitForSeconds(gradeUp_time);
            barAnimation.Play();
            yield return new WaitForSeconds(barAnimation.clip.length);
            curCount -= wheelLevel.NextLevelPoint;
            wheelLevel = _tables.TbWheelLevel.Get(wheelLevel.NextLevel);
            fill = curCount / (float)wheelLevel.NextLevelPoint;
        }

        text_level.text = wheelLevel.Level.ToString();
        if (wheelLevel.NextLevel == -1 || wheelLevel.NextLevel == wheelLevel.Level)
        {
            bar.fillAmount = 1;
            text_progress.text = "MAX";
        }
        else
        {
            // The count is read again from saved data for the reached level, not taken from the
            // remainder above, and the number counts up from 0.
            curCount = _fishingEventData.GetWheelLevelCount(wheelLevel.Level);
            fill = curCount / (float)wheelLevel.NextLevelPoint;
            bar.fillAmount = 0;
            bar.DOFillAmount(fill, gradeUp_time);
            DOTween.To(() => { return 0; },
                                       (x) => { text_progress.text = string.Format("{0}/{1}", x, wheelLevel.NextLevelPoint); },
                                       curCount, gradeUp_time);
            yield return new WaitForSeconds(gradeUp_time);
        }

        levelUp.SetActive(true);
    }
    void AddAnim()
    {
        UpdateTicketCount();
    }

    /// <summary>
    /// Redraws the owned and needed coupon counts, in red when the player cannot afford the next
    /// draw.
    /// </summary>
    void UpdateTicketCount()
    {
        int own = (int)GContext.container.Resolve<PlayerShopData>().TurntableCoupon;
        int need = wheelLevel.CostNumber;
        if (own < need)
        {
            text_ticket.text = string.Format("<color=red>{0}/{1}</color>", ConvertTools.GetNumberString(own),
                need);
        }
        else
        {
            text_ticket.text = string.Format("{0} /{1}", ConvertTools.GetNumberString(own), need);
        }
    }

    /// <summary>
    /// Each time the panel is disabled, this condition is reported with the value 1.
    /// </summary>
    void OnDisable()
    {
        GContext.Publish(new ConditionTypeEvent(ConditionType.WheelTicketLessThan, 1));
    }

    protected override void OnDestroy()
    {
        // This subscription was not added to disposables, so it has to be released here.
        ContinueDisposable.Dispose();
        base.OnDestroy();
    }
}
