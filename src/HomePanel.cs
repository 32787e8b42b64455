/*
 * Runs the home screen: the cast button, the multiplier toggle, the energy bar, a set of timed
 * event entry buttons, and a camera that tilts while the player drags. Awake caches children by
 * fixed paths, Start wires buttons and event-bus handlers, and OnStart refreshes the event
 * buttons, plays queued reward flights from FishingStage.q_TargetAddData and decides whether
 * pending popups open. The Energy field is a display copy: it is lowered before reward flights and
 * tweened back to PlayerData.Energy. Leaving disables input, OnHideHomePanelEvent also destroys
 * this component and its sub-panels, and OnDisable resets the shared FishingData flags and queues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using DG.Tweening;
using game;
using Game;
using GameCore;
using Script.RuntimeScript;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

//HomePanel操作相机x=Mathf.Clamp(z,x) y=Mathf.Clamp(w,y)
public class HomePanel : BasePanel
{
    private cfg.Tables _tables;
    private FishingEventData _fishingEventData;
    /// <summary>
    /// Pool of reward fly items shared by every GetRewardFly call. Each flight dequeues one item
    /// and re-enqueues it only after its close and particle animations finish, so overlapping
    /// flights use separate items. AddRewardFlyItem tops the pool up two at a time when it runs
    /// dry.
    /// </summary>
    public Queue<RewardItemNew> imageQueue = new Queue<RewardItemNew>();

    private CanvasGroup canvasGroup;
    private Button btn_mask;
    private GameObject mask;

    private Animator anim;

    [Header("HomePanel操作相机x=Mathf.Clamp(z,x) y=Mathf.Clamp(w,y)")]
    public float duration = 0.65f;
    public float dragCameraScale = 0.005f;
    public Vector4 gravityAngleLimit = new Vector4(75f, 15f, 15f, -45);
    public Vector4 gravityGameAngleLimit = new Vector4(-2f, 0.25f, 2f, 2f);
    public Vector4 dragEulerAngleLimit = new Vector4(2, 2f, -2f, -2f);

    [Range(0, 1)]
    public float gravitySub = 0.2f;



    /// <summary>
    /// Base rotation for dragging. Pointer up sets it to the camera's start rotation plus
    /// _curEuler, and Move tweens the camera there. While a drag is active, Update aims at this
    /// value plus _offsetEuler.
    /// </summary>
    private Vector3 _targetEuler; //目标相当于开始的结束欧拉坐标
    /// <summary>
    /// Drag offset in degrees. It is zeroed on pointer down and on pointer up, so each drag starts
    /// from the base rotation and the offset is dropped on release. The drag handler wraps it with
    /// CheckAngle and clamps it to dragEulerAngleLimit on every step.
    /// </summary>
    private Vector3 _offsetEuler; //偏移相当于开始的欧拉坐标
    private Vector3 _curEuler = new Vector3(0, 0, 0);//最新偏移坐标
    /// <summary>
    /// isMouse is true from pointer down until pointer up, and _isMoveing is true while the return
    /// tween runs. Update steers the camera only when isMouse is set and _isMoveing is clear.
    /// </summary>
    private bool isMouse;
    private Vector3 _curMousePos; //上一帧鼠标坐标
    private bool _isMoveing = true;



    private Button btn_questionmark;
    private UIButton btn_play;
    private Animator btn_play_anim;
    private GameObject effect_beilv_loop;


    private Button btn_beilv;
    private Image btn_beilv_image;
    private Image buff_beilv_image;

    private Button btn_beilv_max;
    private Image btn_beilv_max_image;
    private Image buff_beilv_max_image;

    private Button btn_map;
    private GameObject btn_task_gray;
    private GameObject btn_friend_gray;

    private TMP_Text text_beilv;
    private TMP_Text text_beilv_max;
    private TMP_Text text_beilv_show;
    private CanvasGroup beilvpanel;

    public Transform beilvpanel_max;
    public Transform bg_beilvlpanel;
    private TMP_Text text_beilvpanel_title;
    private TMP_Text text_beilvpanel_content;

    private Image image_slider_energy;
    private TMP_Text text_energy_value;

    private Timer EnergyTimer;

    public TMP_Text text_energy_time;

    private Timer ctTimer;
    private GameObject MiddlePanel;
    private HomeBubbleTask homeBubbleTask;
    private HomeGiftBtnPanel homeGift;

    private cfg.RankTargets rankTarget;

    public Transform rewardFlyPanel;
    public RewardItemNew rewardItemPrefab;

    public Button btn_rank;
    public Button btn_turntable;
    public Button btn_sandig;
    private GameObject btn_fishingduel;
    private GameObject btn_fishbowl;
    private GameObject btn_event_washing;
    public TextMeshProUGUI txt_sandig;
    private Image icon_sandig;
    private Timer _sanddingTime;
    private Button btn_battlePass;
    private Button btn_showdown;
    private Button btn_sign;
    private TMP_Text text_showdown_time;
    public TMP_Text text_turntable_time;
    public TMP_Text txt_battlePassTimer;
    public TMP_Text text_rank_time;
    public TMP_Text text_rank;
    public Image rankIcon;
    private Timer rank_timer;
    private Timer showdownTimer;
    private Timer signTimer;
    public Button btn_friend;
    UITopArea top_area;
    /// <summary>
    /// Gold amount handed from EventTargetAdd to PlayGoldAddAnim, which reads it and resets it to
    /// 0.
    /// </summary>
    int addGlodCount;

    cfg.WheelLevel wheelLevel;
    FishingStage fishingStage;
    /// <summary>
    /// Energy value shown on the bar, not PlayerData.Energy itself. PlayEnergyAdd and ShowItemCount
    /// subtract from it, floored at 0, before reward flights, and EnergyChangeAnim tweens it back
    /// to the real value. Awake seeds it from PlayerData only while it is still 0.
    /// </summary>
    int Energy;
    HomeBtnRank homeBtnRank;

    private PlayerFishData _playerFishData;

    HomeBuffPanel homeBuffPanel;
    HomeLeftPanel homeLeftPanel;
    HomeRightPanel homeRightPanel;

    HomeAirDropPanel homeAirDropPanel;

    private FishingData fishingData;
    private IDisposable _battlePassCountdownDisposable;

    private void Awake()
    {
        GContext.container.Resolve<PlayerShopData>().InitShopPackData();
        // Every lookup below uses a fixed child path. If a child is renamed or moved, Find returns
        // null and the chained GetComponent throws, so the prefab hierarchy and these strings must
        // change together.
        moveCameraPanel = transform.Find("moveCameraPanel").GetComponent<UIDrag>();
        btn_mask = transform.Find("btn_mask").GetComponent<Button>();
        btn_mask.gameObject.SetActive(false);
        mask = transform.Find("mask").gameObject;
        mask.SetActive(false);
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        _playerFishData = GContext.container.Resolve<PlayerFishData>();
        top_area = transform.Find("top_area").GetComponent<UITopArea>();

        beilvpanel_max = transform.Find("DownMiddlePanel/btn_play/beilvpanel/bg_beilv_max").GetComponent<Transform>();
        bg_beilvlpanel = transform.Find("DownMiddlePanel/btn_play/beilvpanel/bg_beilv").GetComponent<Transform>();
        text_energy_time = transform.Find("DownMiddlePanel/bar/bg_info/text_info").GetComponent<TMP_Text>();
        homeAirDropPanel = transform.Find("DownMiddlePanel/AirdropBet").GetComponent<HomeAirDropPanel>();
        MiddlePanel = transform.Find("safearea/MiddlePanel").gameObject;
        homeBubbleTask = MiddlePanel.transform.GetChild(0).GetComponent<HomeBubbleTask>();
        rewardFlyPanel = transform.Find("RewardFlyPanel").GetComponent<Transform>();
        // This child is only a template: AddRewardFlyItem clones it into rewardFlyPanel, so it is
        // hidden here and never flown itself.
        rewardItemPrefab = transform.Find("RewardFlyPanel/reward").GetComponent<RewardItemNew>();
        rewardItemPrefab.gameObject.SetActive(false);

        btn_questionmark = transform.Find("DownMiddlePanel/bar/btn_questionmark").GetComponent<Button>();
        btn_play = transform.Find("DownMiddlePanel/btn_play").GetComponent<UIButton>();
        btn_play_anim = btn_play.GetComponent<Animator>();
        effect_beilv_loop = transform.Find("DownMiddlePanel/btn_play/beilv/effect_beilv_loop").gameObject;

        btn_beilv = transform.Find("DownMiddlePanel/btn_play/beilv").GetComponent<Button>();
        btn_beilv_max = transform.Find("DownMiddlePanel/btn_play/beilv_max").GetComponent<Button>();
        btn_beilv_image = transform.Find("DownMiddlePanel/btn_play/beilv").GetComponent<Image>();
        buff_beilv_image = transform.Find("DownMiddlePanel/btn_play/beilv/buff_beilv").GetComponent<Image>();
        btn_beilv_max_image = transform.Find("DownMiddlePanel/btn_play/beilv_max").GetComponent<Image>();
        buff_beilv_max_image = transform.Find("DownMiddlePanel/btn_play/beilv_max/buff_beilv").GetComponent<Image>();

        btn_map = transform.Find("safearea/DownPanel/btn_task").GetComponent<Button>();

        text_beilv = transform.Find("DownMiddlePanel/btn_play/beilv/text_beilv").GetComponent<TMP_Text>();
        text_beilv_max = transform.Find("DownMiddlePanel/btn_play/beilv_max/text_beilv").GetComponent<TMP_Text>();
        canvasGroup = GetComponent<CanvasGroup>();

        anim = GetComponent<Animator>();
        beilvpanel = transform.Find("DownMiddlePanel/btn_play/beilvpanel").GetComponent<CanvasGroup>();
        text_beilvpanel_title = transform.Find("DownMiddlePanel/btn_play/beilvpanel/text_title").GetComponent<TMP_Text>();
        text_beilvpanel_content = transform.Find("DownMiddlePanel/btn_play/beilvpanel/bg_beilv/text_beilv")
            .GetComponent<TMP_Text>();
        image_slider_energy = transform.Find("DownMiddlePanel/bar/Fill Area/Fill").GetComponent<Image>();
        text_energy_value = transform.Find("DownMiddlePanel/bar/Fill Area/text_progress").GetComponent<TMP_Text>();

        btn_rank = transform.Find("safearea/RightPanel/layout/btn_rank").GetComponent<Button>();
        text_rank_time = transform.Find("safearea/RightPanel/layout/btn_rank/text_time").GetComponent<TMP_Text>();
        text_rank = transform.Find("safearea/RightPanel/layout/btn_rank/text_rank").GetComponent<TMP_Text>();
        rankIcon = transform.Find("safearea/RightPanel/layout/btn_rank/icon").GetComponent<Image>();

        btn_friend = transform.Find("safearea/DownPanel/btn_friend").GetComponent<Button>();
        btn_turntable = transform.Find("safearea/RightPanel/layout/btn_event").GetComponent<Button>();
        btn_sandig = transform.Find("safearea/RightPanel/layout/btn_sanddig").GetComponent<Button>();
        txt_sandig= transform.Find("safearea/RightPanel/layout/btn_sanddig/text_time").GetComponent<TextMeshProUGUI>();
        icon_sandig = transform.Find("safearea/RightPanel/layout/btn_sanddig/icon").GetComponent<Image>();

        btn_fishbowl = transform.Find("safearea/RightPanel/layout/btn_fishbowl").gameObject;
        btn_fishingduel = transform.Find("safearea/RightPanel/layout/btn_fishingduel").gameObject;
        btn_event_washing = transform.Find("safearea/RightPanel/layout/btn_washing").gameObject;

        btn_battlePass = transform.Find("safearea/RightPanel/layout/btn_battlePass").GetComponent<Button>();
        txt_battlePassTimer = transform.Find("safearea/RightPanel/layout/btn_battlePass/text_task").GetComponent<TMP_Text>();

        btn_sign = transform.Find("safearea/RightPanel/layout/btn_sign").GetComponent<Button>();
        text_turntable_time = transform.Find("safearea/RightPanel/layout/btn_event/text_shop").GetComponent<TMP_Text>();

        btn_showdown = transform.Find("safearea/RightPanel/layout/btn_showdown").GetComponent<Button>();
        text_showdown_time = transform.Find("safearea/RightPanel/layout/btn_showdown/text_time").GetComponent<TMP_Text>();

        _tables = GContext.container.Resolve<cfg.Tables>();
        btn_task_gray = transform.Find("safearea/DownPanel/btn_task/icon_gray").gameObject;
        btn_friend_gray = transform.Find("safearea/DownPanel/btn_friend/icon_gray").gameObject;

        if (Energy == 0)
            Energy = (int)GContext.container.Resolve<PlayerData>().Energy;

        homeBtnRank = transform.Find("safearea/RightPanel/layout/btn_rank").GetComponent<HomeBtnRank>();
        homeBuffPanel = transform.Find("safearea/RightPanel/layout/layout_buff").GetComponent<HomeBuffPanel>();

        homeLeftPanel = transform.Find("safearea/LeftPanel/layout").GetComponent<HomeLeftPanel>();
        // Back-reference so the left panel can call into this panel.
        homeLeftPanel.homePanel = this;
        homeRightPanel = transform.Find("safearea/RightPanel/layout").GetComponent<HomeRightPanel>();

        homeGift = transform.Find("safearea/LeftPanel/layout").GetComponent<HomeGiftBtnPanel>();
        homeGift.Init();

        // The drag limit's y and w bounds are converted once per instance with
        // ConvertTools.CalculateActualRotationAngle. w is negated before and after the call, so
        // the negative lower bound goes through the same conversion as the positive upper one.
        // Start derives dragCameraScale from x and z, which stay unconverted.
        dragEulerAngleLimit.y = ConvertTools.CalculateActualRotationAngle(dragEulerAngleLimit.y);
        dragEulerAngleLimit.w = -ConvertTools.CalculateActualRotationAngle(-dragEulerAngleLimit.w);
    }
    
    protected override void Start()
    {
        // Multi-touch is turned off for the whole app, and the camera drag tracks only
        // Input.mousePosition.
        Input.multiTouchEnabled = false;
        base.Start();
        homeAirDropPanel.Init();
        // Both multiplier buttons share one handler, and SetShowMagnification keeps at most one of
        // them visible.
        btn_beilv.onClick.AddListener(OnclickMagnification);
        btn_beilv_max.onClick.AddListener(OnclickMagnification);
        btn_questionmark.onClick.AddListener(Questionmark);
        // Press and release only switch the play button's animator states; the cast itself runs
        // from the click.
        btn_play.onDown.AddListener(StartAutoTimer);
        btn_play.onUp.AddListener(StopCoroutineTimer);
        btn_play.onClick.AddListener(OnClickPlay);

        btn_map.onClick.AddListener(() =>
        {
            // Locked features still respond to taps: they show the unlock tip from
            // FishingEventData instead of opening the panel.
            if (_playerFishData.IsOpenMap)
            {
                OnPushPanelOrScene(UITypes.FishingMapPanel);
            }
            else
            {
                ToastPanel.Show(_fishingEventData.GetTipforUnlocked(_playerFishData.MapTipforUnlocked));
            }
        });
        btn_friend.onClick.AddListener(() =>
        {
            if (GContext.container.Resolve<ClubService>().IsOpenClubJoined)
            {
                OnPushPanelOrScene(UITypes.FishingSocialPanel);
            }
            else
            {
                ToastPanel.Show(_fishingEventData.GetTipforUnlocked(GContext.container.Resolve<ClubService>().socialTipforUnlocked));
            }
        });

        btn_rank.onClick.AddListener(async () =>
        {
            // The button stays disabled until ShowUILoad completes, so a second tap during loading
            // cannot open the popup twice.
            btn_rank.enabled = false;
            await UIManager.Instance.ShowUILoad(UITypes.EventRankPopupPanel);
            btn_rank.enabled = true;
        });
        btn_turntable.onClick.AddListener(() =>
        {
            btn_turntable.enabled = false;
            // OnPushPanelOrScene is async void and returns at its first await, so the button is
            // re-enabled immediately rather than after the panel has loaded.
            OnPushPanelOrScene(UITypes.FishingTurntablePanel);
            btn_turntable.enabled = true;
        });

        btn_sandig.onClick.AddListener(OnClickSandDig);
        
        btn_showdown.onClick.AddListener(EnterCasionSmallGame);

        btn_battlePass.onClick.AddListener(() =>
        {
            btn_battlePass.enabled = false;

            OnPushPanelOrScene(UITypes.BattlePassPanel);

            btn_battlePass.enabled = true;
        });

        btn_sign.onClick.AddListener(async() =>
        {
            btn_sign.enabled = false;
            await UIManager.Instance.GetUIAsync(UITypes.EventSignupPopupPanel);
            btn_sign.enabled = true;
        });
        
        // Overwrites the inspector value so that a drag across the full screen width spans the
        // pitch range x minus z. With the default limits of 2 and -2 on a 1080-pixel-wide screen,
        // that is 4 / 1080, about 0.0037 degrees per pixel, applied to both axes.
        dragCameraScale = (dragEulerAngleLimit.x - dragEulerAngleLimit.z) / Screen.width;

        // Each subscription goes into the base panel's disposables collection.
        GContext.OnEvent<ResAddEvent>().Subscribe(ResAddEvent).AddTo(disposables);
        GContext.OnEvent<TargetEvent>().Subscribe(FishingEvent).AddTo(disposables);
        GContext.OnEvent<HideHomePanelEvent>().Subscribe(OnHideHomePanelEvent).AddTo(disposables);
        GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(disposables);
        GContext.OnEvent<GetUIAsyncEvent>().Subscribe(OnGetUIAsyncEvent).AddTo(disposables);
        GContext.OnEvent<FaceUICloseEvent>().Subscribe(FaceUIEventClose).AddTo(disposables);
        GContext.OnEvent<EventRankData>().Subscribe(SetRankRank).AddTo(disposables);

        GContext.OnEvent<TriggerPackEvent>().Subscribe(TriggerPackEvent).AddTo(disposables);
        GContext.OnEvent<BuffChangeEvent>().Subscribe(BufChangeEvent).AddTo(disposables);
        // Only a close that didn't lead to the shop goes on to ResourceCloseEvent.
        GContext.OnEvent<LackOfResourceCloseEvent>().Subscribe(x =>
        {
            if (!x.resultToShop)
                ResourceCloseEvent();
        }).AddTo(disposables);
        // Moving to the first sibling makes this panel draw beneath its later siblings in the same
        // parent.
        transform.SetAsFirstSibling();
        // OnStart assigns fishingData before its first await, so it is already set when the
        // pointer callbacks and Update first read it.
        SetMoveCameraPanel();
        OnStart();
    }
    UIDrag moveCameraPanel;
    /// <summary>
    /// Wires the drag surface. Pointer down hands the camera to Update, drag steps accumulate a
    /// clamped offset, and pointer up drops the offset and tweens the camera back to its start
    /// rotation.
    /// </summary>
    private void SetMoveCameraPanel()
    {
        moveCameraPanel.OnPointerDownCall=()=>{
            // Killing the camera's running tweens lets a new drag take over mid-return instead of
            // fighting the Move tween.
            fishingData.mainCamera.DOKill(); //敲掉相机旋转
            _curMousePos = Input.mousePosition;
            _offsetEuler = Vector3.zero;
            _isMoveing = false;
            isMouse = true;
        };
        moveCameraPanel. OnPointerUpCall=()=> { 
            if (isMouse)
            {
                _isMoveing = true;
                isMouse = false;
                _offsetEuler = Vector3.zero;
                // The drag offset is discarded on release, so the camera always springs back to
                // the start rotation plus _curEuler over duration seconds rather than staying
                // where it was dragged.
                _targetEuler = fishingData.startEuler.eulerAngles + _curEuler;
                Move();
            }
            };
        moveCameraPanel. OnDragCall=(UnityEngine.EventSystems.PointerEventData eventData)=>
        {
            if (isMouse)
            {
                // Screen motion maps to rotation. Vertical movement changes pitch, negated so that
                // dragging up lowers x, and horizontal movement changes yaw. With a scale of
                // 0.0037, a 100-pixel drag to the right adds about 0.37 degrees to y before the
                // clamp.
                Vector3 sub = Input.mousePosition - _curMousePos;
                // Wrapping first keeps an angle such as 359 as -1, so the clamp against small
                // limits around zero doesn't snap it to the upper bound.
                _offsetEuler.x = CheckAngle(_offsetEuler.x);
                _offsetEuler.y = CheckAngle(_offsetEuler.y);
                _offsetEuler += new Vector3(-sub.y, sub.x, 0) * dragCameraScale;
                _offsetEuler.x = Mathf.Clamp(_offsetEuler.x, dragEulerAngleLimit.z, dragEulerAngleLimit.x);
                _offsetEuler.y = Mathf.Clamp(_offsetEuler.y, dragEulerAngleLimit.w, dragEulerAngleLimit.y);
                _curMousePos = Input.mousePosition;
            }
        } ;

    }

    private void BufChangeEvent(BuffChangeEvent bufChangeEvent)
    {
        SetBeiLvImage();
    }

    private void StartAutoTimer()
    {
        btn_play_anim.Play("Pressed", -1, 0);
    }
    private void StopCoroutineTimer()
    {
        btn_play_anim.Play("Normal", -1, 0);
    }

    private void ResAddEvent(ResAddEvent resAddEvent)
    {
        // Resource id 1001 is handled as energy and 1002 as gold; any other id is ignored here.
        if (resAddEvent.id == 1001)
        {
            EnergyChangeAnim();
        }
        else if (resAddEvent.id == 1002)
        {
            GoldChange();
        }
    }
    private void GoldChange()
    {
        GContext.container.Resolve<CampData>().SetRedPoint();
    }
    private void SetEndTime()
    {
        // A new countdown starts only when none is running, so repeated SystemSwitch or
        // TargetEvent calls don't stack timers. Its length is the event end time minus
        // ZZTimeHelper's UtcNowOffset value, e.g. 7200 seconds for an end two hours away. Each
        // update recomputes the remaining span for the text.
        if (ctTimer == null || ctTimer.isDone)
        {
            var endTime = _fishingEventData.GetCollectingTargetEndTime();
            var s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            var endT = s.TotalSeconds;
            // When the timer completes, RefreshMiddle hides the collecting-target UI.
            ctTimer = this.AttachTimer((float)endT, RefreshMiddle, (float elapsed) =>
            {
                s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                var _timer = ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);
                homeBubbleTask.SetCollectingTargetTime(_timer);
                homeGift.SetCollectingTargetTime(_timer);
            }, false, true);
        }
    }

    private void RefreshMiddle()
    {
        // Clears the timer reference so the next SetEndTime call can start a fresh one.
        ctTimer?.Cancel();
        ctTimer = null;
        MiddlePanel.gameObject.SetActive(false);
        homeGift.SetCollectingTargetActive(false);
    }
    private void SetRank() {
        // With a rank target, the button is shown and a countdown is started once per live timer.
        // Without one, any timer is cancelled and the button is hidden.
        rankTarget = _fishingEventData.rankTarget;

        if (rankTarget != null)
        {
            if (rank_timer == null || rank_timer.isDone)
            {
                btn_rank.gameObject.SetActive(true);
                var endTime = _fishingEventData.GetRankEndTime();
                var s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                var endT = s.TotalSeconds;
                rank_timer = this.AttachTimer((float)endT, RefreshRank, (float elapsed) =>
                {
                    s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                    text_rank_time.text =
                        ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);
                }, false, true);
                // The icon and rank label are set only when a timer starts, not on every call.
                GContext.container.Resolve<IUIService>().SetImageSprite(rankIcon, _fishingEventData.rankInit.Icon, nameof(HomePanel));
                SetRankRank();

            }
        }
        else
        {
            rank_timer?.Cancel();
            rank_timer = null;
            btn_rank.gameObject.SetActive(false);
        }

    }
    private void RefreshRank()
    {
        // When the ranking ends, the button is hidden and FishingEventData is asked to fetch and
        // initialise event data again through GetEventAndInit.
        rank_timer?.Cancel();
        rank_timer = null;
        btn_rank.gameObject.SetActive(false);
        //活动刷新
        GContext.container.Resolve<FishingEventData>().GetEventAndInit(3, 3);
    }

    /// <summary>
    /// The optional argument lets this method serve both as the EventRankData handler and as a
    /// direct call; the rank itself is read from LeadboardData. A closed ranking, or a rank of 0 or
    /// below, shows "--".
    /// </summary>
    private void SetRankRank(EventRankData data=null)
    {
        if (_fishingEventData.IsOpenRank() && GContext.container.Resolve<LeadboardData>().GetMeRank() > 0)
        {
            text_rank.text = $"{LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_12", GContext.container.Resolve<LeadboardData>().GetMeRank())}";
        }
        else
        {
            text_rank.text = "--";
        }

    }

    private void SetTurntable()
    {
        // The coroutine is stopped and restarted by name, so each call replaces the previous wait
        // instead of adding a second one that would hide the button.
        this.StopCoroutine("StartTurntable");
        this.StartCoroutine("StartTurntable");
    }
    IEnumerator StartTurntable()
    {
        wheelLevel = _fishingEventData.wheelLevel;
        if (wheelLevel != null)
        {
            btn_turntable.gameObject.SetActive(true);
            var tsp = _fishingEventData.GetTurntableEndTime() - ZZTimeHelper.UtcNow().UtcNowOffset();
            var d = tsp.TotalSeconds;
            // Waits out the remaining event time, then hides the button through RefreshTurntable.
            yield return new WaitForSeconds((float)d);
            //刷新
            RefreshTurntable();
        }
        else
        {
            //刷新
            btn_turntable.gameObject.SetActive(false);
        }
    }

    private void ShowSandDigTime()
    {
        // Runs only while no countdown exists. Once started, the button keeps its timer until
        // RefreshSandDig clears it at the end.
        if (_sanddingTime == null)
        {
            var _id = GContext.container.Resolve<DiggingGameManager>().GetActivityId();
            // An activity id of 0 or below is handled as no active activity: the button is hidden
            // and its text cleared.
            if (_id <= 0)
            {
                btn_sandig.gameObject.SetActive(false);
                txt_sandig.text = string.Empty;
                return;
            }

            var _cfg = _tables.TbFishingEvent.GetOrDefault(_id);

            if (_cfg != null)
            {
                // The event config's RedirectID selects the digging activity config that supplies
                // the icon. When the event config is missing, the icon is left as it is.
                var _cfgFishing = _tables.TbDiggingActivityInit.GetOrDefault(_cfg.RedirectID);
                GContext.container.Resolve<IUIService>().SetImageSprite(icon_sandig, _cfgFishing.Icon);
            }
            
            btn_sandig.gameObject.SetActive(true);
            var endTime = GContext.container.Resolve<FishingEventData>().GetEventEndTime(_id);

            var s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();

            var endT = s.TotalSeconds;

            _sanddingTime = this.AttachTimer((float)endT, RefreshSandDig, (float elapsed) =>
            {
                s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();

                txt_sandig.text = ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);

            }, false, true);
        }
    }

    void RefreshSandDig()
    {
        _sanddingTime?.Cancel();
        _sanddingTime = null;
        btn_sandig.gameObject.SetActive(false);
    }

    void OnClickSandDig()
    {
        // Only raycasts are turned off here; the Animator keeps running, unlike with
        // DisableBlocksRaycasts.
        canvasGroup.blocksRaycasts = false;
        InSandDigAct();
    }
    /// <summary>
    /// Input is blocked from the click until this ends; the early return for an inactive activity
    /// restores raycasts.
    /// </summary>
    private async void InSandDigAct()
    {
        var _id = GContext.container.Resolve<DiggingGameManager>().GetActivityId();
        if (_id <= 0)
        {
            canvasGroup.blocksRaycasts = true;
            return;
        }

        var _cfg = _tables.TbFishingEvent.GetOrDefault(_id);
        if (_cfg != null)
        {
            var _cfgFishing = _tables.TbDiggingActivityInit.GetOrDefault(_cfg.RedirectID);

            //判断资源是否已加载：已加载直接进入
            if (await GContext.container.Resolve<ILoadResourceService>().Loads(_cfgFishing.DownloadLabel))
            {
                EnterSandDigAct();
            }
            else
            {
                //等待资源下载
                var loadingTransitionPanel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
                // When the label's resources aren't loaded, the cloud transition panel opens with
                // EnterSandDigAct as the callback for its button instead of entering now.
                loadingTransitionPanel.GetComponent<CloudTransitionPanel>().SetBtn(true, EnterSandDigAct);
            }
        }
        canvasGroup.blocksRaycasts = true;
    }

    void EnterSandDigAct()
    {
        // Input and the animator stay off while UnloadActToNextAct asks for SandDigAct as the next
        // act.
        DisableBlocksRaycasts();
        GContext.Publish(new UnloadActToNextAct(nameof(SandDigAct)));
    }

    // 刷新通行证按钮
    private void RefreshBattlePassBtn()
    {
        // An inactive battle pass hides the button and leaves any existing countdown subscription
        // as it is.
        if (!GContext.container.Resolve<BattlePassDataProvider>().IsActivating)
        {
            btn_battlePass.gameObject.SetActive(false);
            return;
        }

        btn_battlePass.gameObject.SetActive(true);
        // The previous countdown is disposed first, so only one subscription writes the timer
        // text.
        _battlePassCountdownDisposable?.Dispose();
        var dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
        var now = ZZTimeHelper.UtcNow().UtcNowOffset();
        var endTime = GContext.container.Resolve<FishingEventData>().GetEventEndTime(dataProvider.Data.BattlePassRecord.ID);
        var duration = endTime - now;
        dataProvider.CheckIfRefreshDailyTask();
        dataProvider.CheckIfRefreshWeekTask();
        txt_battlePassTimer.text = ConvertTools.ConvertTime2(duration);
        // Interval emits 0, 1, 2 and so on once a second, and TakeWhile stops when the tick index
        // reaches the remaining seconds counted at start. For a span of 90 seconds, ticks 0 to 89
        // pass and the sequence completes at 90, calling RefreshBattlePass. The text is recomputed
        // from endTime on each tick.
        _battlePassCountdownDisposable = Observable
            .Interval(TimeSpan.FromSeconds(1))
            .TakeWhile(seconds => seconds < duration.TotalSeconds)
            .Subscribe(x =>
            {
                if (dataProvider.IsActivating)
                {
                    txt_battlePassTimer.text =
                        ConvertTools.ConvertTime2(endTime - ZZTimeHelper.UtcNow().UtcNowOffset());
                }
            }, RefreshBattlePass);
        GContext.container.Resolve<BattlePassDataProvider>().SetRedPoint();
    }

    /// <summary>
    /// Completion handler of the countdown: it disposes the subscription so the field no longer
    /// holds a finished one.
    /// </summary>
    private void RefreshBattlePass()
    {
        _battlePassCountdownDisposable?.Dispose();
    }

    void RefreshTurntable()
    {
        btn_turntable.gameObject.SetActive(false);
    }
    private void SetShowdown()
    {
        // Same pattern as SetRank. A current casino shows the button with a single live countdown
        // that ends in RefreshShowdown; no casino cancels the timer and hides the button.
        var smallGameData = GContext.container.Resolve<SmallGameData>();
        if (smallGameData.curCasino != null)
        {
            if (showdownTimer == null || showdownTimer.isDone)
            {
                btn_showdown.gameObject.SetActive(true);
                var endTime = smallGameData.GetEndTime();

                var endT = (endTime - ZZTimeHelper.UtcNow().UtcNowOffset()).TotalSeconds;
                showdownTimer = this.AttachTimer((float)endT, RefreshShowdown, (float elapsed) =>
                {
                    var s = endTime - ZZTimeHelper.UtcNow().UtcNowOffset();
                    text_showdown_time.text =
                        ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);
                }, false, true);
            }
        }
        else
        {
            showdownTimer?.Cancel();
            showdownTimer = null;
            btn_showdown.gameObject.SetActive(false);
        }
    }
    void RefreshShowdown()
    {
        showdownTimer?.Cancel();
        showdownTimer = null;
        btn_showdown.gameObject.SetActive(false);

    }

    private void SetSignTimer()
    {
        // The button follows NewSignEventIsOpen. The timer has no completion callback; instead,
        // each update polls the remaining time and calls RefreshSign once it drops below zero.
        btn_sign.gameObject.SetActive(GContext.container.Resolve<SigninData>().NewSignEventIsOpen());
        if (GContext.container.Resolve<SigninData>().NewSignEventIsOpen())
        {
            btn_sign.gameObject.SetActive(true);
            var endT = GContext.container.Resolve<SigninData>().NewSignEventEndTime().TotalSeconds;
            signTimer = this.AttachTimer((float)endT, null, (float elapsed) =>
           {
               if (GContext.container.Resolve<SigninData>().NewSignEventEndTime().TotalSeconds < 0)
               {
                   RefreshSign();
               }
           }, false, true);
        }
        else
        {
            signTimer?.Cancel();
            signTimer = null;
        }

    }
    void RefreshSign()
    {
        signTimer?.Cancel();
        signTimer = null;
        btn_sign.gameObject.SetActive(false);
    }

    private void OnClickPlay()
    {
        // While a guide step for HomePanel shows a finger, taps on play are ignored. A step with
        // FingerType.UnView doesn't block.
        if (GContext.container.Resolve<GuideDataCenter>().curDefine != null)
        {
            if (GContext.container.Resolve<GuideDataCenter>().curDefine.fingerType != FingerType.UnView && GContext.container.Resolve<GuideDataCenter>().curDefine.panelName == "HomePanel")
            {
                return;
            }
        }
        StartFishingPlay();
    }

    /// <summary>
    /// Does nothing if the player can already play at the current multiplier. Otherwise, after one
    /// frame, it opens the out-of-energy flow unless a HomePanel guide step is active.
    /// </summary>
    public async void PopupStore()
    {
        if (GContext.container.Resolve<PlayerData>().GetCanMagnification())
            return;
        await Awaiters.NextFrame;
        // 玩家能量不足引导
        var curDefine = GContext.container.Resolve<GuideDataCenter>().curDefine;
        if (curDefine == null || curDefine.panelName != nameof(HomePanel))
        {
            OnPlayFailed();
        }
    }

    /// <summary>
    /// Set once the panel is leaving, either for FishingPanel or through OnHideHomePanelEvent
    /// without IsHideMap. It blocks repeated casts and keeps OnDisable from publishing the map-hide
    /// event.
    /// </summary>
    bool isFishingPanel;
    private async void StartFishingPlay()
    {
        if (isFishingPanel)
        {
            return;
        }
        GContext.Publish(new EventFishingSound(SoundType.audio_ui_btn_cast));
        GContext.Publish(new VibrationData(HapticTypes.Light));
        // When a collecting event has points to add but its package isn't downloaded, the cast
        // stops and a notice popup names the event. IsDownLoadPkg is awaited only when
        // GetAddCollecting is above 0.
        if (_fishingEventData.collectingTargetInit is { } a)
        {
            if (GContext.container.Resolve<CollectingData>().GetAddCollecting() > 0 && !await _fishingEventData.IsDownLoadPkg())
            {
                var popup = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel))
                    .GetComponent<NoticeConfirmPopupPanel>();
                string eventName = LocalizationMgr.GetText(a.Title_l10n_key);
                string tip = LocalizationMgr.GetFormatTextValue("UI_FishingReconnectPanel_101004", eventName);
                string btnConfirm = LocalizationMgr.GetText("UI_COMMON_confirm");
                string btnLater = LocalizationMgr.GetText("UI_FishingNoticePopupPanel_101001");
                popup.Init(1, btnLater, tip, null, null, null,
                    btnConfirm, "");
                return;
            }
        }
        if (GContext.container.Resolve<PlayerData>().GetCanMagnification())
        {
            GContext.Publish(new VibrationData(HapticTypes.Soft));
            DisableBlocksRaycasts();
            isFishingPanel = true;
            // isFishingPanel is set before awaiting the fishing panel, so taps during loading
            // return early. HomePanel is destroyed only after FishingPanel is shown.
            await UIManager.Instance.ShowUI(UITypes.FishingPanel);
            UIManager.Instance.DestroyUI(UITypes.HomePanel);
        }
        else
        {
            GContext.Publish(new VibrationData(HapticTypes.Error));

            OnPlayFailed();

            // Records a lack_resources game event with item 1001 and the player's level.
            using (var e = GEvent.GameEvent("lack_resources"))
            {
                e.AddContent("item_id",1001)
                    .AddContent("lv",(int)GContext.container.Resolve<PlayerData>().lv);
            }
        }
    }

    private void OnPlayFailed()
    {
        // Out of energy: the AccountLevelAfterNoEnergy trigger is evaluated, and the current
        // energy is kept so a later gift purchase can be detected by comparison.
        GContext.container.Resolve<TriggerPackData>().UpdateTriggerPackData(new ConditionTypeEvent(
            cfg.ConditionType.AccountLevelAfterNoEnergy));

        var curEnergy = (int)GContext.container.Resolve<PlayerData>().Energy;

        // With the shop open, trigger pack 4000001 is added and list 1 is checked. If list 1 is
        // empty, the OutOfEnergy trigger is evaluated and list 4's first pack is queued as
        // GiftPopupPanel_8. Otherwise list 1's first pack is queued as GiftPopupPanel_6.
        if (GContext.container.Resolve<PlayerShopData>().IsShopOpen)
        {
            GContext.container.Resolve<TriggerPackData>().AddTriggerPackData(4000001);
            var list = GContext.container.Resolve<TriggerPackData>().GetTriggerPackList(1);
            //能量礼包
            if (list.Count == 0)
            {
                GContext.container.Resolve<TriggerPackData>().UpdateTriggerPackData(new ConditionTypeEvent(cfg.ConditionType.OutOfEnergy));
                list = GContext.container.Resolve<TriggerPackData>().GetTriggerPackList(4);
                if (list.Count > 0)
                {
                    GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(list[0].ID, UITypes.GiftPopupPanel_8, list[0].lastID,true);
                }
            }
            else
            {
                //立即购买
                GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(list[0].ID, UITypes.GiftPopupPanel_6, list[0].lastID,true);

            }

            if (list.Count > 0)
            {
                // The reward count is read back from cur after Publish, so it holds what the
                // handlers wrote. If a pack is queued, no rewards are pending and a face UI is
                // waiting, the result is deferred until GiftPopupPanelEnergyEvent arrives.
                GContext.Publish(new TriggerPackEvent());
                CurRewardQCount cur = new CurRewardQCount();
                GContext.Publish(cur);
                if (cur.count <= 0)
                {
                    if (GContext.container.Resolve<IFaceUIService>().GetFaceUICount() > 0)
                    {
                        giftEnergyDisposable?.Dispose();
                        giftEnergyDisposable = null;
                        //不然上面会闪 相机乱动 
                        giftEnergyDisposable = GContext.OnEvent<GiftPopupPanelEnergyEvent>().Subscribe(x =>
                        {
                            // One-shot: the subscription disposes itself. Unchanged energy means
                            // nothing was bought, so the lack-of-resource popup opens; changed
                            // energy goes to OnPhysicalFailed to re-clamp the multiplier.
                            giftEnergyDisposable?.Dispose();
                            giftEnergyDisposable = null;
                            int cur_Energy = (int)GContext.container.Resolve<PlayerData>().Energy;
                            OnPhysicalBuyFailed(curEnergy == cur_Energy);
                        });
                        return;
                    }
                }
            }

            // Reached when no face UI is waiting: the lack-of-resource popup opens directly.
            OnPhysicalBuyFailed(true);
        }
        else
        {
            // With the shop closed, the lures confirm popup is shown instead; the call isn't
            // awaited.
            UIManager.Instance.ShowUI(UITypes.LackOfLuresConfirmPopupPanel);
        }
    }

    /// <summary>
    /// When isToast is true, the lack-of-resource popup opens; when it is false, the multiplier is
    /// only re-clamped through OnPhysicalFailed.
    /// </summary>
    async void OnPhysicalBuyFailed(bool isToast)
    {
        if (isToast)
        {
            await UIManager.Instance.ShowUI(UITypes.LackOfResourcePopupPanel);
        }
        else
        {
            //购买礼包回来检测下看看会不会打开
            OnPhysicalFailed();
        }
    }
    void ResourceCloseEvent()
    {
        // Runs when the lack-of-resource popup closes without going to the shop.
        // FishingChallengeCenter.IsAutoOpenPanel is called first, then the multiplier is
        // re-clamped to the energy that is left.
        GContext.container.Resolve<FishingChallengeCenter>().IsAutoOpenPanel();
        OnPhysicalFailed();
    }
    private void Questionmark()
    {
        UIManager.Instance.ShowUI(UITypes.AirdropBetInfoPopupPanel);
    }
    /// <summary>
    /// 点击倍率
    /// </summary>
    private void OnclickMagnification()
    {
        PlayerData playerData = GContext.container.Resolve<PlayerData>();
        // The multiplier index cycles and wraps: with MagnificationCount 4 it goes 0, 1, 2, 3, 0.
        // The wrap plays the Selection haptic and the other steps play Rigid.
        playerData.magnification++;
        if (playerData.magnification >= playerData.MagnificationCount )
        {
            playerData.magnification = 0;
            GContext.Publish(new VibrationData(HapticTypes.Selection));
        }
        else
        {
            GContext.Publish(new VibrationData(HapticTypes.Rigid));
        }
        // Show reports whether the airdrop panel is displayed, which decides below whether the
        // multiplier popup flashes.
        bool isShow = homeAirDropPanel.Show();
        playerData.SetMagnification();
        text_beilv.text  = text_beilv_max.text = $"x{playerData.GetMagnification()}";
        SetShowMagnification();
        if (!isShow)
        {
            //基础显示
            beilvpanel.alpha = 1;
            // Any running fade is killed first, so repeated taps restart the flash: the popup
            // stays visible for 1 second, then fades out over 2 seconds. While the airdrop is
            // shown, the popup is hidden at once instead.
            beilvpanel.DOKill();
            beilvpanel.DOFade(0, 2f).SetDelay(1f);
        }
        else
        {
            beilvpanel.DOKill();
            beilvpanel.alpha = 0;
        }
        
    }
    /// <summary>
    /// 倍率设置显示
    /// </summary>

    private void SetShowMagnification() {
        var playerData = GContext.container.Resolve<PlayerData>();
        // The normal and max buttons are mutually exclusive, and both hide while multipliers
        // aren't open. The loop effect is updated only below max, so it keeps its last state at
        // max.
        bool isMax = playerData.IsMaxMagnification();
        if (!isMax) { 
            effect_beilv_loop.SetActive(playerData.IsShowEffectBeilvLoop());
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(btn_beilv_image, playerData.GetMagnificationIcon(), nameof(HomePanel));
        btn_beilv.gameObject.SetActive(!isMax&&playerData.IsOpenMagnification);
        btn_beilv_max.gameObject.SetActive(isMax&& playerData.IsOpenMagnification);
        beilvpanel_max.gameObject.SetActive(isMax);
        bg_beilvlpanel.gameObject.SetActive(!isMax) ;

        text_beilvpanel_content.text =isMax ?  "MAX" :$"x{playerData.GetMagnification()}";

    }
    /// <summary>
    /// 改变能量
    /// </summary>
    public void OnPhysicalFailed()
    {
        PlayerData playerData = GContext.container.Resolve<PlayerData>();

        // Two clamps run in order. First the index is clamped to the current maximum, e.g. index 3
        // with maximum 2 becomes 2. Then, if Energy is below the multiplier value, the index
        // becomes whatever SetLittleMagnification returns. Both labels are refreshed afterwards.
        int CurMaxMagnification = playerData.GetCurMaxMagnification();

        if (CurMaxMagnification < playerData.magnification)
        {
            playerData.magnification = CurMaxMagnification;
        }

        if (playerData.Energy < playerData.GetMagnification())
        {
            playerData.magnification = playerData.SetLittleMagnification();
        }
        GContext.container.Resolve<PlayerData>().SetMagnification();
        text_beilv.text  = text_beilv_max.text =  $"x{GContext.container.Resolve<PlayerData>().GetMagnification()}";
        SetShowMagnification();
    }
    private void InitPanel()
    {
        // The multiplier popup starts hidden. The energy display and timer, the multiplier buttons
        // and the buff marker are set from current data.
        beilvpanel.alpha = 0;
        text_beilv.text=text_beilv_max.text = $"x{GContext.container.Resolve<PlayerData>().GetMagnification()}";
        OnPhysicalChange();
        //添加倍率buff图
        SetBeiLvImage();
    }
    /// <summary>
    /// Last known super-energy buff state. It starts false, so the buff images are touched only
    /// once the state changes.
    /// </summary>
    bool isSuperEnergy;
    /// <summary>
    /// 倍率设置图片
    /// </summary>
    private void SetBeiLvImage() {
        // Checks for an active weekly SuperEnergyMag buff and toggles both buff images only when
        // that state changes.
        bool _isSuperEnergy = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<cfg.SuperEnergyMag>(false) != null;
        if (isSuperEnergy != _isSuperEnergy)
        {
            isSuperEnergy = _isSuperEnergy;
            buff_beilv_max_image.gameObject.SetActive(isSuperEnergy);
            buff_beilv_image.gameObject.SetActive(isSuperEnergy);
        }
    }

    private void OnPhysicalChange()
    {
        // The bar and text use the displayed Energy, not PlayerData.Energy; 30 of 100, for
        // example, gives a fill of 0.3.
        SetShowMagnification();
        SetEnergyTimer();
        text_energy_value.text = $"{Energy}/{GContext.container.Resolve<PlayerData>().MaxEnergy}";
        image_slider_energy.fillAmount = (float)Energy / (int)GContext.container.Resolve<PlayerData>().MaxEnergy;
    }


    private void SetEnergyTimer()
    {
        // Any running countdown is replaced. Below max energy, the recovery text shows
        // EnergyRecover and the time to the next recovery. The timer calls this method again on
        // completion to start the next interval, and it stops early once energy is full.
        EnergyTimer?.Cancel();
        EnergyTimer = null;
        text_energy_time.gameObject.SetActive(false);
        if (EnergyTimer == null)
        {
            var playerData = GContext.container.Resolve<PlayerData>();
            if (playerData.Energy < playerData.MaxEnergy)
            {
                text_energy_time.gameObject.SetActive(true);
                var reruitEnergy = playerData.EnergyRecover;
                var s = playerData.GetEnergyRecoveryTimeMAndS();
                var _timer = ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);
                text_energy_time.text =
                    LocalizationMgr.GetFormatTextValue("UI_LackOfResourcePopupPanel_3",
                    reruitEnergy,
                    _timer);

                EnergyTimer = this.AttachTimer((float)s.TotalSeconds, SetEnergyTimer, (float elapsed) =>
                {
                    s = playerData.GetEnergyRecoveryTimeMAndS();
                    var _timer2 = ConvertTools.ConvertTime2(s.Days, s.Hours, s.Minutes, s.Seconds);
                    text_energy_time.text =
                        LocalizationMgr.GetFormatTextValue("UI_LackOfResourcePopupPanel_3", reruitEnergy,
                            _timer2);
                    if (playerData.Energy >= playerData.MaxEnergy)
                    {
                        EnergyTimer?.Cancel();
                        EnergyTimer = null;
                        text_energy_time.gameObject.SetActive(false);
                    }
                }, false, true);
            }
            else
            {
                text_energy_time.gameObject.SetActive(false);
            }
        }


    }

    public void EnergyChangeAnim()
    {
        // Returns when the display already matches. Otherwise any earlier tween with id
        // text_energy is killed, the buttons and recovery timer refresh, and Energy is tweened to
        // the real value over 1 second, e.g. 20 counting up to 25, redrawing the bar and text on
        // each step.
        var curEnergy = (int)GContext.container.Resolve<PlayerData>().Energy;

        if (Energy == curEnergy)
            return;

        DOTween.Kill("text_energy", false);
        OnPhysicalChange();
        DOTween.To(() => Energy, x =>
       {
           Energy = x;
       }, curEnergy, 1f)
            .SetId("text_energy").OnUpdate(delegate ()
            {
                image_slider_energy.fillAmount = (float)Energy / (int)GContext.container.Resolve<PlayerData>().MaxEnergy;
                text_energy_value.text
                = $"{Energy}/{GContext.container.Resolve<PlayerData>().MaxEnergy}";
            });
    }
  


    public async void OnPushPanelOrScene(UIType panelType)
    {
        // Only a panel that actually loaded, a non-null result, hides the home panel.
        if (await UIManager.Instance.ShowUILoad(panelType) != null)
        {
            OnHideHomePanelEvent(new HideHomePanelEvent());
        }
    }

    private void OnHideHomePanelEvent(HideHomePanelEvent e)
    {
        // Input and the animator go off, the panel turns invisible, and the sub-panel components
        // and this component are destroyed; the GameObject itself stays. IsHideMap decides whether
        // OnDisable publishes the map-hide event.
        DisableBlocksRaycasts();
        if (!e.IsHideMap)
        {
            isFishingPanel = true;
        }
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        Destroy(homeLeftPanel);
        Destroy(homeBuffPanel);
        Destroy(homeRightPanel);
        Destroy(homeBtnRank);
        Destroy(this);
    }
    private void SetAlpha()
    {
        // The CanvasGroup is opaque only while DeBugPanel.isShow is set; otherwise it is
        // transparent.
        canvasGroup.alpha = DeBugPanel.isShow ? 1 : 0;
    }

    public async void OnStart()
    {
        // fishingData must be set before the airdrop check and before the first await, because
        // Update and the drag callbacks read it.
        fishingData = GContext.container.Resolve<FishingData>();
        GContext.container.Resolve<PlayerShopData>().SetAdvRedPoint();

        GContext.Publish(new MapShowEvent { isShow = true });

        // Records HomePanel as the current panel in the static BasePanel.panelName.
        BasePanel.panelName = nameof(HomePanel);
        fishingStage = GContext.container.ResolveStage(nameof(FishingStage)) as FishingStage;
        SetAlpha();
        _offsetEuler = Vector3.zero;

        SetTurntable();
        SystemSwitch();
        InitPanel();
        GContext.container.Resolve<ClubService>().GetServiceEvent();
        LeadboardData _leadboardData = GContext.container.Resolve<LeadboardData>();
        // Leaderboard reward items that are already present roll the displayed values back.
        // Otherwise rewards are requested from LeadboardData.
        if (_leadboardData.rankItemDatas != null)
            ShowItemCount(_leadboardData.rankItemDatas);
        else
            GContext.container.Resolve<LeadboardData>().GetRewards();
        var airDrop = fishingData.airdopCtrl;
        if (airDrop != null)
        {
            var _targetAddData = airDrop.targetAddData;
            // An id above 0 marks a pending airdrop target addition, which flies from
            // airDrop.targetPos. airdopCtrl is then cleared so it plays only once, and the buff
            // display is awaited.
            if (_targetAddData.id > 0)
            {
                EventTargetAdd(_targetAddData.id, _targetAddData.curCount, _targetAddData.addCount, true,
                    airDrop.targetPos);
            }

            fishingData.airdopCtrl = null;
            await homeBuffPanel.BuffShow();
        }

        // Waits on AddTargetBuff, up to 3.5 seconds plus a frame, with the mask blocking input.
        await AddTargetBuff();

        CurRewardQCount cur = new CurRewardQCount();
        // Queued target additions play. With none queued, replenishment data is released, trigger
        // faces are initialised and ShowData is published.
        if (fishingStage.q_TargetAddData.Count > 0)
        {
            PlayTargetAdd();
        }
        else
        {
            GContext.container.Resolve<PlayerShopData>().ReleaseReplenishmentData();
            GContext.container.Resolve<TriggerPackData>().SetInitFace();
            GContext.Publish(new ShowData());
        }
        GContext.Publish(cur);
        // OnNoReward runs here only if no reward is pending and no full piggy or bargain bank is
        // animating. A full bank calls OnNoReward itself after its flight.
        if (!packDataProgress&&cur.count <= 0)
        {
            OnNoReward();
        }

    }
    private bool PlayTargetAdd(bool isFly = true)
    {
        // Resets the bank flag. PiggyBankPackAdd and BargainPackPack set it again synchronously
        // inside EventTargetAdd below, before OnStart reads it.
        packDataProgress= false;
        FishingStage fishingStage = GContext.container.ResolveStage(nameof(FishingStage)) as FishingStage;
        int count = fishingStage.q_TargetAddData.Count;
        if (count > 0)
        {
            fishingStage.NextToQueue(FishingEventData.NextQueueKey);
        }

        CurRewardQCount cur = new CurRewardQCount();
        GContext.Publish(cur);

        IsAutoOpenChallangePanel();

        // btn_mask is shown while any reward is queued, going by the count that handlers write
        // into cur during Publish.
        bool b = cur.count > 0;//如果有东西打开 就打开相机隐藏界面

        if (b)
            btn_mask. gameObject.SetActive(true);
        else
            btn_mask. gameObject.SetActive(false);
        if (count > 0)
        {
            // Picks the RewardFlyPanel child named by the entry count, capped at 4. Entries
            // without startPos take its children in turn, so six such entries land on slots 0, 1,
            // 2, 3, 0, 1. An entry with startPos keeps the group's own position, unless its id is
            // 1002, which starts from the play button.
            int _tx = fishingStage.q_TargetAddData.Select(a => !a.startPos).Count();
            if (_tx > 4) _tx = 4;
            Transform tf = transform.Find($"RewardFlyPanel/{_tx}");
            int cout = 0;
            for (int i = 0; i < count; i++)
            {
                var _targetAddData = fishingStage.q_TargetAddData[i];
                //计算目标组件位置
                Vector3 pos = tf.position;
                //获取自己队列目标位置，每个item数量最大一组四个就换到下个item位置 
                if (!_targetAddData.startPos)
                {
                    pos = tf.GetChild(cout % _tx).position;
                    cout++;
                }
                else
                {
                    if (_targetAddData.id == 1002)
                    {
                        pos = btn_play.transform.position;
                    }
                }


                EventTargetAdd(_targetAddData.id, _targetAddData.curCount, _targetAddData.addCount, isFly, pos);
            }

            // The queue is cleared after one pass, so each entry flies once.
            fishingStage.q_TargetAddData.Clear();
        }
        return b;
    }

    /// <summary>
    /// Set of the other async UIs that are currently open. Because it is a set, a type shown twice
    /// counts once.
    /// </summary>
    private HashSet<UIType> GetUIAsyncEventCount = new();
    private void OnGetUIAsyncEvent(GetUIAsyncEvent data)
    {
        // HomePanel's own events are ignored. When the last tracked UI closes and neither face UIs
        // nor rewards are pending, the buff display runs.
        if (data.uIType == UITypes.HomePanel)
        {
            return;
        }

        if (data.show)
        {
            GetUIAsyncEventCount.Add(data.uIType);
        }
        else
        {
            GetUIAsyncEventCount.Remove(data.uIType);
            if (GetUIAsyncEventCount.Count == 0)
            {
                CurRewardQCount cur = new CurRewardQCount();
                GContext.Publish(cur);
                //防止关闭UI过程中的时间差
                if (GContext.container.Resolve<IFaceUIService>().GetFaceUICount() == 0 && cur.count == 0)
                {
                    homeBuffPanel.BuffShow();
                }
            }
        }
    }
    private void OnRewardPanelClose(RewardPanelClose rewardPanelClose)
    {
        // Replays queued additions without the collecting-target flight. If nothing is pending, it
        // goes on to OnNoReward.
        if (!PlayTargetAdd(false))
        {
            OnNoReward();
        }
    }

    private void FaceUIEventClose(FaceUICloseEvent faceUICloseEvent)
    {
        // A fishing box with a value above 0 opens the aquarium popup and ends handling.
        // Otherwise, with no rewards pending, the guide and club report are checked; with rewards
        // pending, ShowData is published.
        if (AquariumUpdate())
        {
            return;
        }
        CurRewardQCount cur = new CurRewardQCount();
        GContext.Publish(cur);
        if (cur.count <= 0)
        {
            GContext.container.Resolve<GuideDataCenter>().
                InspectTriggerGuide(nameof(HomePanel));
            GContext.container.Resolve<ClubService>().ShowHomeReport();
        }
        
        else
        {
            GContext.Publish(new ShowData());
        }
    }

    private Canvas RewardFlyPanel;
    private void OnNoReward()
    {//每关写入更新
        // Map red points are refreshed first. Without a triggered HomePanel guide, the next face
        // UI opens, or the club home report if none is queued. With a guide, RewardFlyPanel gets
        // its own Canvas, created once, with overrideSorting at order 10 so flights draw over
        // other UI. OnDisable destroys that Canvas.
        _playerFishData.SetMapRed();
        //没有奖励物品 并且点击关闭无面板
        var count = GContext.container.Resolve<IFaceUIService>().GetFaceUICount();
        if (!GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(nameof(HomePanel)))
        {
            if (count > 0)
            {
                GContext.container.Resolve<IFaceUIService>().ShowFaceUI("");
                return;
            }
            else
            {

                GContext.container.Resolve<ClubService>().ShowHomeReport();

            }
        }
        else
        {

            if (RewardFlyPanel == null)
            {
                RewardFlyPanel = transform.Find($"RewardFlyPanel").gameObject.AddComponent<Canvas>();
                RewardFlyPanel.overrideSorting = true;
                RewardFlyPanel.sortingOrder = 10;
            }
        }

    }

    private void TriggerPackEvent(TriggerPackEvent triggerPackEvent)
    {
        SystemSwitch();
    }

    /// <summary>
    /// 各系统开放隐藏
    /// </summary>
    private void SystemSwitch()
    {
        // Re-evaluates every timed entry and unlock state. It runs from OnStart and on each
        // TriggerPackEvent.
        CollectingTargetNext();
        SetRank();
        SetShowdown();
        SetSignTimer();
        ShowSandDigTime();
        btn_task_gray.SetActive(!_playerFishData.IsOpenMap);
        GContext.container.Resolve<CampData>().SetRedPoint();
        btn_friend_gray.SetActive(!GContext.container.Resolve<ClubService>().IsOpenClubJoined);
        RefreshBattlePassBtn();
        if (GContext.container.Resolve<ClubService>().IsOpenClubJoined)
            GContext.container.Resolve<ClubService>().GetSelfClub();
    }

    private void EnterCasionSmallGame()
    {
        // Input is blocked during the EventPoker resource check and restored afterwards. When the
        // resources aren't loaded, entry waits on the cloud transition panel's button.
        canvasGroup.blocksRaycasts = false;
        InCasionSmallGameAct();
    }
    private async void InCasionSmallGameAct()
    {
        //判断资源是否已加载：已加载直接进入
        if (await GContext.container.Resolve<ILoadResourceService>().Load("EventPoker"))
        {
            EnterCasionSmallGameAct();
        }
        else
        {
            //等待资源下载
            var loadingTransitionPanel = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            loadingTransitionPanel.GetComponent<CloudTransitionPanel>().SetBtn(true, EnterCasionSmallGameAct);
        }
        canvasGroup.blocksRaycasts = true;
    }
    private void EnterCasionSmallGameAct()
    {
        // Marks the next stage as an event small game without reward settlement, then asks to
        // switch to SmallGameAct.
        DisableBlocksRaycasts();
        IStageData s = GContext.container.Resolve<IStageData>();
        s.IsRewardSettlement = false;
        s.Type = StageType.EventSmallGame;
        GContext.Publish(new UnloadActToNextAct(nameof(SmallGameAct)));
    }

    void DisableBlocksRaycasts()
    {
        anim.enabled = false;
        canvasGroup.blocksRaycasts = false;
    }
    private bool isEnterGamePlay;
    async void EventPanelWrap(int code)
    {
        // isEnterGamePlay is never cleared in this class, so only the first call in this panel's
        // life opens EventGamePlayPanel.
        if (isEnterGamePlay)
        {
            return;
        }
        isEnterGamePlay = true;
        var eventPanel = await UIManager.Instance.GetUIAsync(UITypes.EventGamePlayPanel);
        eventPanel.GetComponent<EventGamePlayPanel>().StartGame(code);
    }

    public void Update()
    {
        if (fishingData.mainCamera == null) return;

        // During a drag, the camera aims at _targetEuler plus _offsetEuler. It moves about 20% of
        // the remaining rotation each frame, so a 1 degree gap becomes 0.8 and then 0.64, and it
        // snaps once within 0.1 degrees.
        if (isMouse && !_isMoveing && fishingData.mainCamera != null)
        {
            Quaternion _quaternion = Quaternion.Euler(_offsetEuler + _targetEuler);

            fishingData.mainCamera.localRotation = Quaternion.Angle(_quaternion, fishingData.mainCamera.localRotation) > 0.1f ?
                    Quaternion.Lerp(Quaternion.Euler(fishingData.mainCamera.localEulerAngles), _quaternion, 0.2f) :
                    _quaternion;
        }
    }
    /// <summary>
    /// Wraps an angle into the range -180 to 180. Values above 180 lose 360, so 350 becomes -10;
    /// values up to 180 are returned unchanged, so 10 stays 10.
    /// </summary>
    public float CheckAngle(float value)
    {
        float angle = value - 180;
        if (angle > 0)
            return angle - 180;
        return angle + 180;
    }


    void Move()
    {
        // Rotates linearly to _targetEuler over duration, and completion clears _isMoveing.
        // Pointer down kills this tween.
        fishingData.mainCamera.DOLocalRotate(this._targetEuler, duration)
            .OnComplete(delegate ()
            {
                _isMoveing = false;
            })
            .SetEase(Ease.Linear);
    }

    void FishingEvent(TargetEvent data)
    {
        // Dispatches TargetEvent by type and subType to the matching refresh; combinations not
        // listed are ignored. Type 3 with subtype 5 and type 4 with subtype 2 both call
        // SetShowdown.
        switch (data.type)
        {
            case 0:
                switch (data.subType)
                {
                    case 3:
                        homeLeftPanel.SetChainGiftPackTimer();
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                switch (data.subType)
                {
                    case 2:
                        CollectingTargetNext();
                        break;
                    case 3:
                        SetRank();
                        break;
                    case 4:
                        SetTurntable();
                        break;
                    case 5:
                        SetShowdown();
                        break;
                    case 6:
                        SetSignTimer();
                        break;
                    case 7:
                        RefreshBattlePassBtn();
                        break;
                    default:
                        break;
                }
                break;
            case 4:
                switch (data.subType)
                {
                    case 1://每日打沙
                        ShowSandDigTime();
                        break;
                    case 2:
                        SetShowdown();
                        break;
                    case 3://鱼缸
                        btn_fishbowl.SetActive(true);
                        break;
                    case 4://洗袜子
                        if (btn_event_washing != null)
                        {
                            btn_event_washing.gameObject.SetActive(true);
                        }

                        break;
                    default:
                        break;
                }
                break;
            case 5:
                switch (data.subType)
                {
                    case 1:
                        btn_fishingduel.SetActive(true);
                        break;
                }
                break;
            default:
                break;
        }

    }
    private void CollectingTargetNext()
    {
        // With a collecting target, the gift button's target is initialised, the countdown
        // started, and the middle panel and bubble shown. Without one, the middle panel and the
        // gift target are hidden and the timer reference is dropped.
        if (_fishingEventData.collectingTarget != null)
        {
            homeGift.InitCollectingTarget();
            SetEndTime();
            MiddlePanel.gameObject.SetActive(true);
            homeBubbleTask.CollectingTargetNext();
        }
        else
        {
            ctTimer = null;
            MiddlePanel.gameObject.SetActive(false);
            homeGift.SetCollectingTargetActive(false);
        }
    }
    private async void PlayGoldAddAnim(Vector3 startPos)
    {
        // Amounts of 1 or less aren't animated. Otherwise the top bar is set to current gold minus
        // the added amount, e.g. 500 gold with 50 added shows 450; the subtraction is skipped when
        // the amount is not below current gold. The gold flight then runs from startPos.
        if (addGlodCount > 1)
        {
            var ss = addGlodCount;
            addGlodCount = 0;
            top_area.curGold = (ulong)GContext.container.Resolve<PlayerData>().gold;

            var s = (ulong)ss;
            if (s < top_area.curGold)
                top_area.curGold -= s;
            top_area.text_gold.text = ConvertTools.GetNumberString2(top_area.curGold);
            await GetRewardFly(1002, startPos, ss);

        }
    }

    /// <summary>
    /// 能量减 和缺陷会同时触发的需要在ShowItemCount调用前减去
    /// </summary>
    /// <param name="addCount"></param>
    /// <param name="startPos"></param>
    private void PlayEnergyAdd(int addCount, Vector3 startPos)
    {
        // The displayed energy drops by the incoming amount, floored at 0, and the flight then
        // starts without being awaited.
        Energy -= addCount;

        if (Energy < 0)
        {
            Energy = 0;
        }
        GetRewardFly(1001, startPos, addCount);
    }

    /// <summary>
    /// 获取数值增加
    /// </summary>
    /// <param name="id"></param>
    /// <param name="curCount"></param>
    /// <param name="addCount"></param>
    /// <param name="isFly"></param>
    /// <param name="startPos"></param>
    private void EventTargetAdd(int id, int curCount, int addCount, bool isFly, Vector3 startPos)
    {
        if (id == 1002)
        {
            // The first matching id wins, in this order: gold, energy, collecting token, rank
            // token, piggy bank item, bargain pack item. Collecting and rank tokens need their
            // event data to be present, and any other id is ignored.
            addGlodCount = addCount;
            PlayGoldAddAnim(startPos);
        }
        else if (id == 1001)
        {
            PlayEnergyAdd(addCount, startPos);
        }
        else if (_fishingEventData.collectingTarget != null && id == _fishingEventData.collectingTargetInitTokenID)//收集
        {
            PlayEventTargetAdd(id, curCount, addCount, isFly, startPos);
        }
        else if (_fishingEventData.rankInit != null && id == _fishingEventData.rankInit.TokenID)//活动排行
        {
            PlayEventRankTargetAdd(id, curCount, addCount);
        }
        else if (id == GContext.container.Resolve<PiggyBankPackData>().EventItemId)//小猪钱罐
        {
            PiggyBankPackAdd(id, curCount, addCount, startPos);
        }else if (id == GContext.container.Resolve<BargainPackData>().EventItemId)
        {
            BargainPackPack(id, curCount, addCount, startPos);
        }
    }

    /// <summary>
    /// 减少数值
    /// </summary>
    /// <param name="itemDatas"></param>
    void ShowItemCount(List<ItemData> itemDatas)
    {
        if (itemDatas != null)
        {
            for (int i = 0; i < itemDatas.Count; i++)
            {
                //能量和缺陷那个会多扣之前有打开缺陷
                if (itemDatas[i].id == 1001)
                {
                    // Rolls the display back by each item's amount. Energy is floored at 0, and
                    // gold is reduced only when the top bar holds more than the amount.
                    Energy -= (int)itemDatas[i].count;

                    if (Energy < 0)
                    {
                        Energy = 0;
                    }
                }
                else if (itemDatas[i].id == 1002)
                {//金币和领取为同时触发
                    var a = (ulong)itemDatas[i].count;
                    if (top_area.curGold > a)
                    {
                        top_area.curGold -= a;
                        top_area.text_gold.text = ConvertTools.GetNumberString2(top_area.curGold);
                    }
                }
                // curCount becomes the held count minus this grant, which is the pre-grant value:
                // 120 held and 20 granted gives 100.
                itemDatas[i].curCount = (int)(GContext.container.Resolve<PlayerItemData>().GetItemCount(itemDatas[i].id) -
                                              itemDatas[i].count);
            }
        }

    }

    private async void PlayEventTargetAdd(int id, int curCount, int addCount, bool isFly, Vector3 startPos)
    {
        var _target = _fishingEventData.collectingTarget;
        // Only a live collecting target whose token id matches gets the progress animation.
        // Otherwise the else branch clears the queued targets and refreshes.
        if (_target != null && _fishingEventData.collectingTargetInitTokenID == id)
        {

            var endCount = _fishingEventData.GetCurCollectingTarget();
            // If the count is already at or above the requirement and no previous targets are
            // queued, the mask is hidden, ShowData is published and nothing animates.
            if (endCount >= _target.TokenRequired && _fishingEventData.preCollectingTarget == null)
            {
                btn_mask.gameObject.SetActive(false);
                GContext.Publish(new ShowData());
                return;

            }
            // With previous targets queued, the display is rolled back first. The bar then shows
            // the oldest queued target, which is peeked here and dequeued after the flight.
            if (_fishingEventData.preCollectingTarget != null)
            {
                ShowItemCount(_fishingEventData.targetItemDatas);
                _target = _fishingEventData.preCollectingTarget.Peek();
                var r = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_target.DropID);
                if (r != null && r.Count > 0)
                {
                    homeBubbleTask.SetCollectingTargetRewardIcon(r[0]);
                }

            }
            // A curCount of 30 on a 100-token target starts the bar at 0.3.
            homeBubbleTask.bar.fillAmount = (float)curCount / _target.TokenRequired;
            homeBubbleTask.text_progress.text = $"{curCount}/{_target.TokenRequired}";
            if (isFly)
            {
                await GetRewardFly(id, startPos, addCount);
            }

            float length = 0.38f; //这个数值关系到底部动画无缝 只有变满触发闪电时候需要等0.5 注意IsFull判断
            // A dequeued target animates up to its full requirement, so the bar fills completely.
            // With no queue, the bar animates to the current count and the mask is released.
            if (_fishingEventData.preCollectingTarget != null)
            {
                _target = _fishingEventData.preCollectingTarget.Dequeue();
                endCount = _target.TokenRequired;

            }
            else
            {
                if (btn_mask != null)
                {
                    btn_mask.gameObject.SetActive(false);
                }
                GContext.Publish(new ShowData());

            }
            homeBubbleTask.PlayEventTargetAdd(_target, curCount, endCount, length);


        }
        else
        {
            GContext.Publish(new ShowData());
            btn_mask.gameObject.SetActive(false);
            // Drops the queued targets and rebuilds the collecting UI from current data.
            _fishingEventData.preCollectingTarget = null;
            CollectingTargetNext();
        }
    }
    IDisposable giftEnergyDisposable;

    private async void PlayEventRankTargetAdd(int id, int curCount, int addCount)
    {
        // Rank tokens fly from SmallGameData.image_extra_pos, not from a caller-supplied position.
        var startPos = GContext.container.Resolve<SmallGameData>().image_extra_pos;
        rankTarget = _fishingEventData.rankTarget;

        // isUp is true when a previous rank target is queued. In that case the display is rolled
        // back before the flight, and the mask and ShowData are left for later.
        var isUp = _fishingEventData.preRankTarget != null;
        if (rankTarget != null)
        {
            if (_fishingEventData.rankInit.TokenID == id)
            {
                if (isUp)
                {
                    ShowItemCount(_fishingEventData.rankItemDatas);
                }
                
                await GetRewardFly(id, startPos, addCount);

                // OnHideHomePanelEvent can destroy the rank button component while the flight is
                // awaited, so it is checked before use.
                if (homeBtnRank == null) return;
                homeBtnRank.Init(curCount);

                if (!isUp)
                {
                    btn_mask.gameObject.SetActive(false);
                    GContext.Publish(new ShowData());
                }
            }
        }
    }

    /// <summary>
    /// Set while a full piggy or bargain bank is animating. OnStart skips OnNoReward while it is
    /// set, and the bank methods call OnNoReward themselves after their flight.
    /// </summary>
    private bool packDataProgress;
    
    private async void PiggyBankPackAdd(int id, int curCount, int addCount, Vector3 startPos)
    {
        var piggyBankPackData = GContext.container.Resolve<PiggyBankPackData>();
        // The flag is set before the first await, so OnStart, which reads it right after
        // EventTargetAdd returns, sees it. The mask blocks input while the bank is full.
        packDataProgress |= piggyBankPackData.IsFull;
        if (piggyBankPackData.IsFull)
        {
            mask.SetActive(true);
        }
        
        // The same progress event object is published twice: with type 0 before the flight and
        // with type 1 after it.
        var evt = new PiggyBankProgressEvent() { addProgress = addCount, type = 0};
        await Awaiters.NextFrame; //防止先调领取小猪再增加进度小猪数据顺序问题
        if (piggyBankPackData.IsFull)
        {
           mask.SetActive(true);
        }
        GContext.Publish(evt);

        await GetRewardFly(id, startPos, addCount);
        evt.type = 1;
        GContext.Publish(evt);
        if (piggyBankPackData.IsFull)
        {
            // A full bank waits 0.5 seconds, then calls OnNoReward once if the flag hasn't been
            // cleared in the meantime. The flag and mask are reset either way.
            await Awaiters.Seconds(0.5f);

            if (packDataProgress)
            {
                packDataProgress = false;
                OnNoReward();
            }
        }
        packDataProgress = false;
        if (mask != null)
        {
            mask.SetActive(false);
        }
    }

    private async void BargainPackPack(int id, int curCount, int addCount, Vector3 startPos)
    {
        // Same sequence as PiggyBankPackAdd, using BargainPackData and BargainPackProgressEvent
        // and sharing packDataProgress and the mask.
        var piggyBankPackData = GContext.container.Resolve<BargainPackData>();
        packDataProgress |= piggyBankPackData.IsFull;
        if (piggyBankPackData.IsFull)
        {
            mask.SetActive(true);
        }
        
        var evt = new BargainPackProgressEvent() { addProgress = addCount, type = 0};
        await Awaiters.NextFrame; //防止先调领取小猪再增加进度小猪数据顺序问题
        if (piggyBankPackData.IsFull)
        {
            mask.SetActive(true);
        }
        GContext.Publish(evt);

        await GetRewardFly(id, startPos, addCount);
        evt.type = 1;
        GContext.Publish(evt);
   
        if (piggyBankPackData.IsFull)
        {
            await Awaiters.Seconds(0.5f);
            
            if (packDataProgress)
            {
                packDataProgress = false;
                OnNoReward();
            }
        }
        packDataProgress = false;
        if (mask != null)
        {
            mask.SetActive(false);
        }
    }

    public async Task GetRewardFly(int id, Vector3 startPos, int addCount)
    {
      
        // Items are reused from imageQueue. Each flight opens at startPos, holds for 0.4 seconds,
        // then awaits the close and particle animations before the item returns to the pool.
        // Callers that await this method resume after the whole flight.
        if (imageQueue.Count == 0)
        {
            AddRewardFlyItem();
        }
        RewardItemNew one = imageQueue.Dequeue();

        one.transform.localScale = Vector3.one;
        one.transform.position = startPos;
                one.gameObject.SetActive(true);
        one.SetRewardPopupData(new ItemData() { count = addCount, id = id }, false);
        one.PlayOpen();
        await Awaiters.Seconds(0.4f);


        // Unity's null check also catches an item destroyed during the await, and such an item is
        // not returned to the pool.
        if (one != null)
        {

            await one.PlayClose();
            await one.ParticleAttractor(false);
            if (one != null)
            {
                one.gameObject.SetActive(false);
                imageQueue.Enqueue(one);
            }
        }
    }
    public void AddRewardFlyItem()
    {
        // Adds two clones of the template, parented to rewardFlyPanel with their world position
        // kept, and leaves them inactive until used.
        for (int i = 0; i < 2; i++)
        {
            RewardItemNew item;
            GameObject go = GameObject.Instantiate(rewardItemPrefab.gameObject, rewardFlyPanel, true);
            go.SetActive(false);
            item = go.GetComponent<RewardItemNew>();
            imageQueue.Enqueue(item);
        }
    }


    private void IsAutoOpenChallangePanel()
    {
    }

    async Task AddTargetBuff()
    {
        // The mask blocks input while waiting. A pending target-buff flag is consumed and adds a
        // 3.5 second wait, and one frame is always waited before unmasking.
        mask.SetActive(true);
        if (fishingData.isAwaitTargetBuff)
        {
            fishingData.isAwaitTargetBuff = false;
            await Awaiters.Seconds(3.5f);
        }
        await Awaiters.NextFrame;
        mask.SetActive(false);
    }

    public void OnDisable()
    {
        // Cleans up shared state whenever this panel is disabled or destroyed: the sorting Canvas,
        // the battle pass countdown, the FishingData flags, the target queue and the queued
        // previous targets. The map is hidden unless isFishingPanel was set.
        if (RewardFlyPanel != null)
        {
            Destroy(RewardFlyPanel);
        }

        _battlePassCountdownDisposable?.Dispose();
        _battlePassCountdownDisposable = null;
        fishingData.isAddTargetBuff = false;
        fishingData.isAddPiggyBank = false;
        fishingData.isAddBarginPack = false;
        fishingData.isShowTargetPanel = false;
        fishingData.isAwaitTargetBuff = false;
        fishingStage.q_TargetAddData.Clear();
        _fishingEventData.preCollectingTarget = null;

        if (!isFishingPanel)
        {
            GContext.Publish(new MapShowEvent() { isShow = false });
        }
    }

    private bool AquariumUpdate()
    {
        // The first fishing box with a value above 0 opens the aquarium popup and returns true.
        foreach (var item in GContext.container.Resolve<FishingBoxDataProvier>().Data.FishingBoxs)
        {
            if (item.Value > 0)
            {
                UIManager.Instance.ShowUI(UITypes.AquariumUpdatePopupPanel);
                return true;
            }
        }
        return false;
    }
}
