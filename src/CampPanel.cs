/*
 * A construction panel for the camp: each press of the build button spends gold on one build step,
 * and each step is played as an upgrade animation. Taps add steps to a queue, and `Upgrad` plays
 * them one at a time. `OnUpgradeComplete` then chains the next queued step, or a new one while the
 * hold-to-build mode is active, raising the playback speed each time up to a configured cap.
 * `UpdataData`, `UpdateAccount` and `UpdateDataInfo` always run in that order to fill a
 * `BuildingData` with the next step's cost, the next level's rewards and the progress bar. When an
 * area's steps are all done, the panel switches to a completed state, and its go button loads and
 * enters the next map. While the panel is enabled it is registered in `GContext.container`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using LitJson;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Panel state is shared across coroutines and async callbacks, and `_isUpgrading`, `IsDowning` and
/// `IsDowning1` decide whether presses, drags and panel closing are acted on.
/// </summary>
public class CampPanel : BasePanel
{
    private PlayerData _playerData;
    private CanvasGroup canvasGroup;
    private Animator animator;
    public TextMeshProUGUI campName;
    public TextMeshProUGUI areaInfo;
    public TextMeshProUGUI text_progress;
    public TextMeshProUGUI cost;
    private GameObject costRoot;
    private TMP_Text text_cost_buff;
    private TMP_Text text_old;


    public RewardItemNew[] bg_reward;
    private Image[] rewardBg;
    public Image costIcon;
    public Image currentWorkIcon;

    //工作进度条
    private GameObject barGo1;
    private GameObject barGo2;
    private GameObject barGo3;

    private Image bar1;
    private Image bar2;
    private Image bar3;
    public Image currentBar;


    private CanvasGroup DownPanel;
    private UIButton upgradeButton;
    private GameObject btn_icon;
    private GameObject btn_fix;
    private Animator upButtonAni;
    public UIDrag uiDrag;


    public Button btn_close;
    private Button btn_right;

    private Animation camp_target;
    public RectTransform areaIconParent;
    public Image[] areaIcons;
    public GameObject done1;
    private CampData _campData;

    /// <summary>
    /// Playback speed multiplier; it divides the bar tween duration in `Upgrad` and is published as
    /// the upgrade event's `Speed`.
    /// </summary>
    private float buildingSpeed = 1f;
    /// <summary>
    /// Cap for hold-to-build speed; `Awake` replaces this default with the configured value.
    /// </summary>
    private float maxSpeed = 1.5f;

    private CanvasGroup top_area_canvas;

    
    
    /// <summary>
    /// Play time of the current step, copied into each queued `BuildingData` by `AddBuildingData`.
    /// </summary>
    private float _upgradeTime;
    private bool _isUpgrading;
    /// <summary>
    /// Gold needed for the current step after any weekly discount; both `CheckIsCanUpgrading` and
    /// the gold deductions use it.
    /// </summary>
    private ulong _upgradeCost;
    /// <summary>
    /// True only while `Start` fills the first data, so that `OnLastBuilding` shows the completed
    /// layout at once instead of fading it in.
    /// </summary>
    private bool isStart;
    /// <summary>
    /// Set when the camera is dragged or a fix returns true; the next `Upgrad` then waits 0.8 s and
    /// `OnUpgradClick` switches the virtual camera back.
    /// </summary>
    private bool isdrag;
    /// <summary>
    /// True while `PlayFix` runs, so that `OnClickUp` does not queue build steps during the fix.
    /// </summary>
    private bool fixIng;
    private Coroutine dragWith;
    private GameObject particle;
    private GameObject kuang;

    /// <summary>
    /// Hold-to-build mode is latched: once the hold timer fires this stays true after release,
    /// until a later press, a drag or `EndOutUpgrade` clears it.
    /// </summary>
    private bool IsDowning = false;
    /// <summary>
    /// True while the button is physically held and the hold timer is counting; `OnUpgradeComplete`
    /// also treats it as a request to keep building.
    /// </summary>
    private bool IsDowning1 = false;
    private Coroutine startTimer = null;
    private TMP_Text text_name;
    private Button btn_go;
    private GameObject btn_p_text;
    private GameObject btn_text_confirm;
    private IDisposable idis;
    private List<ItemData> levelItemDatas;
    private cfg.Tables _table;
    /// <summary>
    /// Number of reward slots filled by the last `UpdateDataInfo`; `Upgrad` counts it down while
    /// reward particles fly out.
    /// </summary>
    private int rewardLen;

    void Awake()
    {
        top_area_canvas = transform.Find("top_area").GetComponent<CanvasGroup>();
        _table = GContext.container.Resolve<cfg.Tables>();
        // Example: with TimeScalePerStep 0.1 and AccMaxStep 5, hold-to-build can reach 1.5× speed.
        maxSpeed = 1f + _table.TbGlobalConfig.TimeScalePerStep * _table.TbGlobalConfig.AccMaxStep;
        _playerData = GContext.container.Resolve<PlayerData>();
        canvasGroup = GetComponent<CanvasGroup>();
        animator = GetComponent<Animator>();
        particle = transform.Find("top_area/particle").gameObject;
        campName = transform.Find("safearea/LeftPanel/stage/text_stage").GetComponent<TextMeshProUGUI>();
        areaInfo = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/text_areaInfo").GetComponent<TextMeshProUGUI>();
        text_progress = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bg_progress/text_progress").GetComponent<TextMeshProUGUI>();

        costRoot = transform.Find("safearea/DownPanel/btn_construct/CostRoot").gameObject;
        cost = transform.Find("safearea/DownPanel/btn_construct/CostRoot/text_cost").GetComponent<TextMeshProUGUI>();
        text_cost_buff = transform.Find("safearea/DownPanel/btn_construct/CostRoot/text_cost_buff").GetComponent<TMP_Text>();
        text_old = transform.Find("safearea/DownPanel/btn_construct/CostRoot/text_cost_buff/text_old").GetComponent<TMP_Text>();

        //奖励
        bg_reward = transform.Find("safearea/MiddlePanel/camp_target/reward").GetComponentsInChildren<RewardItemNew>();
        // `rewardBg[i]` is the background image of `bg_reward[i]`; the two arrays are indexed
        // together.
        rewardBg = new Image[bg_reward.Length];

        for (int i = 0; i < bg_reward.Length; i++)
        {
            rewardBg[i] = bg_reward[i].transform.Find("bg").GetComponent<Image>();
        }

        camp_target = transform.Find("safearea/MiddlePanel/camp_target").GetComponent<Animation>();

        costIcon = transform.Find("safearea/DownPanel/btn_construct/CostRoot/text_cost/icon_cost").GetComponent<Image>();

        barGo1 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar1").gameObject;
        barGo2 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar2").gameObject;
        barGo3 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar3").gameObject;

        bar1 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar1/bar").GetComponent<Image>();
        bar2 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar2/bar").GetComponent<Image>();
        bar3 = transform.Find("safearea/MiddlePanel/camp_target/bg_bar/bar3/bar").GetComponent<Image>();

        DownPanel = transform.Find("safearea/DownPanel").GetComponent<CanvasGroup>();
        upgradeButton = transform.Find("safearea/DownPanel/btn_construct").GetComponent<UIButton>();
        upButtonAni = transform.Find("safearea/DownPanel/btn_construct").GetComponent<Animator>();

        btn_icon = transform.Find("safearea/DownPanel/btn_construct/icon").gameObject;
        btn_fix = transform.Find("safearea/DownPanel/btn_construct/fix").gameObject;
        uiDrag = transform.Find("safearea/Image").GetComponent<UIDrag>();
        btn_close = transform.Find("safearea/DownPanel/btn_close").GetComponent<Button>();
        btn_right = transform.Find("safearea/DownPanel/btn_right").GetComponent<Button>();
        areaIconParent = transform.Find("safearea/LeftPanel/stage/Mask/layout").GetComponent<RectTransform>();
        var helper = transform.Find("safearea/LeftPanel/stage/Mask/layout");
        // The layout is read as exactly four child icons; fewer children would make `GetChild`
        // throw.
        areaIcons = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            areaIcons[i] = helper.GetChild(i).GetComponent<Image>();
        }

        done1 = areaIcons[1].transform.Find("done").gameObject;
        kuang = transform.Find("safearea/DownPanel/btn_construct/kuang_glow").gameObject;

        //完成
        text_name = transform.Find("safearea/MiddlePanel/completed/text_name").GetComponent<TMP_Text>();
        btn_go = transform.Find("safearea/DownPanel/reward/btn_go/btn_green").GetComponent<Button>();
        btn_p_text = transform.Find("safearea/DownPanel/reward/btn_go/btn_green/Ani_Container/p_text").gameObject;
        btn_text_confirm = transform.Find("safearea/DownPanel/reward/btn_go/btn_green/Ani_Container/text_confirm").gameObject;
    }

    private void OnEnable()
    {
        // Registers this instance so that other code can resolve the panel; `OnDisable`
        // unregisters it.
        GContext.container.RegisterInstance<CampPanel>(this);
        _campData = GContext.container.Resolve<CampData>();
        // The button shows the fix graphic instead of the build icon while the camp is in the fix
        // state.
        btn_icon.SetActive(!_campData.IsFix);
        btn_fix.SetActive(_campData.IsFix);
        upgradeButton.interactable = true;
        GContext.Publish(new OnEventTriggerGuide(GetType().Name));
    }

    public void SetAlpha()
    {
        // With the debug panel hidden, the panel is fully transparent and any queued step is
        // started right away.
        canvasGroup.alpha = DeBugPanel.isShow ? 1 : 0;

        if (!DeBugPanel.isShow)
        {
            OnUpgradClick();
        }
    }

    protected override void Start()
    {
        base.Start();

        // Dragging is ignored during an upgrade. A one-finger drag switches to the free camera
        // unless the area turns free look off, and any drag also ends hold-to-build.
        uiDrag.OnBeginDragCall = () =>
        {
            if (_isUpgrading)
                return;
            if (Input.touchCount == 1)
            {
                GContext.Publish(new SwitchVirtualCameraEvent
                {
                    type = 1,
                    isDrag = _campData.constructionArea?.TurnOffFreeLook != 1
                });
            }

            OnDraging();
        };

        upgradeButton.onDown.AddListener(StartClick);
        upgradeButton.onUp.AddListener(EndClick);
        btn_close.onClick.AddListener(OnCloseClick);
        btn_go.onClick.AddListener(OnGoto);
        SetAlpha();
        GContext.OnEvent<ChangeLanguageEvent>().Subscribe(OnChangeLanguage).AddTo(disposables);
        GContext.OnEvent<GetUIAsyncEvent>().Subscribe(GetUIAsyncEvent).AddTo(disposables);
        GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(disposables);
        // `isStart` brackets the initial fill so that a finished area shows its completed layout
        // without waiting for rewards.
        transform.SetAsFirstSibling();
        isStart = true;
        // The three calls must run in this order: costs and step counts first, then level rewards,
        // then the UI that reads both.
        BuildingData buildingData = new BuildingData();
        UpdataData(buildingData);
        UpdateAccount(buildingData);
        UpdateDataInfo(buildingData);
        isStart = false;
        btn_right.onClick.AddListener(ToCampSkyscraper);
    }

    private void GetUIAsyncEvent(GetUIAsyncEvent data)
    {
        if (!data.show)
        {
            return;
        }

        // Opening any other UI stops hold-to-build; reward and VIP popups are exempt, so automatic
        // building can continue underneath them.
        if (data.uIType != UITypes.RewardPopupPanel && data.uIType != UITypes.VipPopupPanel)
        {
            EndOutUpgrade();
        }
    }
    

    private void OnDraging()
    {
        isdrag = true;
        // `isdrag` makes the next upgrade wait and return the camera before it plays.
        EndOutUpgrade();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Stops any fill tween still running on the progress bar, so that it does not touch the
        // destroyed image.
        DOTween.Kill(currentBar);
    }

    /// <summary>
    /// The parameter defaults to null so that `UpdateDataInfo` can call this directly, not only
    /// through the language event.
    /// </summary>
    private void OnChangeLanguage(ChangeLanguageEvent changeLanguageEvent = null)
    {
        campName.text = LocalizationMgr.GetText(_campData.Name);
        areaInfo.text = LocalizationMgr.GetText(_campData.AreaName);
    }

    private void UpdataData(BuildingData buildingData)
    {
        var step = _campData.StepInfo;
        buildingData.NextTimelineId = _campData.TimelineId;
        buildingData.NextStartTime = _campData.StepInfo.StartTime;
        buildingData.NextDuration = _campData.StepInfo.PlayTime;
        _upgradeTime = step.PlayTime;
        // A non-null result means a weekly construction-cost buff is active, and its `Param` is
        // the discount fraction.
        cfg.ConstructionCost constructionCost = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<cfg.ConstructionCost>(false);
        buildingData.isConstructionCost = constructionCost != null;
        // In the fix state the step charges its fix price instead of the build price.
        if (_campData.IsFix)
        {
            buildingData.required = step.FixRequired;
        }
        else
        {
            buildingData.required = step.BuildRequired;
        }

        if (buildingData.isConstructionCost)
        {
            // Example: required 1000 and Param 0.2 give 800; the cast to ulong drops any fraction.
            _upgradeCost = (ulong)(buildingData.required * (1f - constructionCost.Param));
        }
        else
        {
            _upgradeCost = (ulong)buildingData.required;
        }

        buildingData.NextUpgradeCost = _upgradeCost;
        // These are `_campData`'s counters at call time, so after `AddBuildingData` advances the
        // step they describe the new current step.
        buildingData.NextStep = _campData.AreaStep;
        buildingData.NextStepCount = _campData.AreaStepCount;

        UpdateButtonInfo(buildingData);
    }

    private void UpdateAccount(BuildingData buildingData)
    {
        buildingData.benefitsLevel = GContext.container.Resolve<PlayerData>().benefitsLevel;
        var accountData = GContext.container.Resolve<PlayerData>().nextAccountData;
        buildingData.Icon = accountData.Icon;
        buildingData.Title_l10n_key = accountData.Title_l10n_key;
        buildingData.DisplaySwitch = accountData.DisplaySwitch;
        buildingData.Rewards = accountData.Rewards;
    }

    private void UpdateButtonInfo(BuildingData buildingData)
    {
        costRoot.gameObject.SetActive(true);
        // With a buff, the discounted price and the undiscounted price (in `text_old`) are shown;
        // otherwise only the plain price is.
        text_cost_buff.gameObject.SetActive(buildingData.isConstructionCost);
        cost.gameObject.SetActive(!buildingData.isConstructionCost);

        if (buildingData.isConstructionCost)
        {
            text_cost_buff.text = ConvertTools.GetNumberString(buildingData.NextUpgradeCost);
            text_old.text = ConvertTools.GetNumberString(buildingData.required);
        }
        else
        {
            cost.text = ConvertTools.GetNumberString(buildingData.required);
        }
    }

    private void UpdateDataInfo(BuildingData buildingData)
    {
        OnChangeLanguage();

        var uiService = GContext.container.Resolve<IUIService>();
        // Slots are filled in order: the next-level icon first, then active benefits, then drop
        // rewards, until `bg_reward` runs out.
        rewardLen = 0;
        if (!string.IsNullOrEmpty(buildingData.Icon))
        {
            uiService.SetImageSprite(rewardBg[rewardLen], "bg_shop_gift1");
            bg_reward[rewardLen].SetData(buildingData.Icon, LocalizationMgr.GetText(buildingData.Title_l10n_key),
                LocalizationMgr.GetText("UI_PlayerGradePanel_1"));
            rewardLen++;
        }


        var switchs = buildingData.DisplaySwitch;
        var benefitsLevel = buildingData.benefitsLevel;
        // A benefit is shown only when both its display switch and its level are above zero; the
        // loop stops when slots or benefit levels run out.
        for (var i = 0; i < switchs.Count; i++)
        {
            if (rewardLen >= bg_reward.Length || i >= benefitsLevel.Count)
            {
                break;
            }

            if (switchs[i] > 0 && benefitsLevel[i] > 0)
            {
                // Benefit item ids follow the list index, so index 2 looks up item 12003.
                var itemId = 12001 + i;
                var itemCfg = _table.TbItem.GetOrDefault(itemId);
                uiService.SetImageSprite(rewardBg[rewardLen], "bg_grade_benefit");
                bg_reward[rewardLen].SetData(itemCfg, benefitsLevel[i], true);
                rewardLen++;
            }
        }


        if (buildingData.Rewards > 0)
        {
            // `Rewards` is a drop id, expanded into item entries.
            levelItemDatas =
                GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(buildingData.Rewards);
            if (levelItemDatas != null)
            {
                for (int i = 0; i < levelItemDatas.Count; i++)
                {
                    if (rewardLen >= bg_reward.Length)
                    {
                        break;
                    }

                    uiService.SetImageSprite(rewardBg[rewardLen], "bg_shop_gift1");
                    bg_reward[rewardLen].SetData(levelItemDatas[i], true);
                    rewardLen++;
                }
            }
        }
        else
        {
            levelItemDatas = null;
        }


        // Slots beyond those filled are hidden.
        for (int i = rewardLen; i < bg_reward.Length; i++)
        {
            bg_reward[i].gameObject.SetActive(false);
        }


        // Three or more rewards use `bar1`, two use `bar2`, and one or none use `bar3`.
        barGo1.SetActive(rewardLen >= 3);
        barGo2.SetActive(rewardLen == 2);
        barGo3.SetActive(rewardLen == 1);
        currentBar = rewardLen >= 3 ? bar1 : (rewardLen == 2 ? bar2 : bar3);
        text_progress.text =
            LocalizationMgr.GetFormatTextValue("UI_CampPanel_9",
                $"{buildingData.NextStep}/{buildingData.NextStepCount}");
        // Example: step 3 of 10 fills the bar to 0.3.
        currentBar.fillAmount = ((float)buildingData.NextStep) / buildingData.NextStepCount;
        GContext.container.Resolve<IUIService>().SetImageSprite(costIcon, _table.GetItemIconName(1002), PanelName);
        // All steps of the area are done, so hold-to-build is stopped, the opening is logged, and
        // the completed view is prepared.
        if (buildingData.NextStep >= buildingData.NextStepCount)
        {
            EndOutUpgrade();

            using (var gEvent = GEvent.GameEvent("open_new"))
            {
                gEvent.AddContent("open_type", 2)
                    .AddContent("buliding_id", _campData.NextMapID);
            }

            // The go button shows `p_text` only when there is a next map that also has a
            // construction entry; otherwise it shows the confirm label.
            var hasMapData = _campData.NextMapID != -1 && _table.TbConstruction.DataMap.ContainsKey(_campData.NextMapID);
            btn_p_text.SetActive(hasMapData);
            btn_text_confirm.SetActive(!hasMapData);
            text_name.text = LocalizationMgr.GetText(_campData.Name);
            OnLastBuilding();
        }

        btn_right.gameObject.SetActive(_campData.IsOpenSkyscraper);
    }

    private void OnLastBuilding()
    {
        // Input stays blocked until the completed layout has appeared.
        canvasGroup.blocksRaycasts = false;
        if (isStart)
        {
            animator.Play("CampPanel_show2");
            canvasGroup.blocksRaycasts = true;
            return;
        }

        // Listeners fill in the count of pending rewards. If rewards are still queued, the fade
        // waits for `OnRewardPanelClose`.
        var rewardQCount = new CurRewardQCount();
        GContext.Publish(rewardQCount);
        if (rewardQCount.count > 0)
        {
            isCampPanel_fade = true;
        }
        else
        {
            CampPanel_show2();
        }
    }

    private bool isCampPanel_fade;

    private async void CampPanel_show2()
    {
        // Input is re-enabled half a second after the fade animation starts.
        animator.Play("CampPanel_fade");
        await Awaiters.Seconds(0.5f);
        canvasGroup.blocksRaycasts = true;
    }

    private async void OnGoto()
    {
        canvasGroup.blocksRaycasts = false;
        // The environment of `lastMapId` is loaded first. If loading fails, the cloud transition
        // panel is shown and given `EnterMap` and `OnCloseClick` as its callbacks.
        MapData mapData = _table.TbMapData.DataMap[(int)_playerData.lastMapId];
        if (await GContext.container.Resolve<ILoadResourceService>().Load(mapData.EnvName))
        {
            EnterMap();
        }
        else
        {
            var panelGo = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            panelGo.GetComponent<CloudTransitionPanel>().SetBtn(true, EnterMap, OnCloseClick);
            canvasGroup.blocksRaycasts = true;
        }
    }

    private void EnterMap()
    {
        canvasGroup.blocksRaycasts = false;
        // `NextMapID` -1 means there is no next camp. Otherwise the camp advances first, so the
        // unlock event carries the new camp id.
        if (_campData.NextMapID != -1)
        {
            _campData.ChangeNextCampID();
            GContext.Publish(new ConditionTypeEvent(ConditionType.MapUnlocked, _campData.Id));
        }

        _playerData.SetCurrentMapId((int)_playerData.lastMapId);
        _campData.SaveChangeCamp();
        OnCloseClick();
    }

    public void OnCloseClick()
    {
        // Closing releases a latched hold-to-build first.
        if (IsDowning)
        {
            upgradeButton.Up();
            EndOutUpgrade();
        }

        // Closing is refused while a step animation plays.
        if (_isUpgrading)
            return;
        GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
    }

    private void StartClick()
    {
        // A press while hold-to-build is latched cancels it instead of building.
        if (!IsDowning)
        {
            upButtonAni.Play("clicked", -1, 0f);
            // Without a finger-style guide, the press builds one step at once. If that step does
            // not finish the area, and the player level is above `AutoBuildUnlock`, the hold timer
            // starts, but only while that step is animating.
            if (GContext.container.Resolve<GuideDataCenter>().curDefine == null ||
                GContext.container.Resolve<GuideDataCenter>().curDefine.fingerType == 0)
            {
                buildingSpeed = 1f;
                if (OnClickUp() && _playerData.lv > _table.TbGlobalConfig.AutoBuildUnlock)
                {
                    if (!_isUpgrading)
                    {
                        return;
                    }

                    this.startTimer = StartCoroutine(StartTimer());
                }
            }
            else if (_playerData.lv > _table.TbGlobalConfig.AutoBuildUnlock)
            {
                this.startTimer = StartCoroutine(StartTimer());
            }
        }
        else //取消长按
        {
            EndOutUpgrade();
        }
    }

    private void EndClick()
    {
        IsDowning1 = false;
        // Releasing before the timer fires cancels it. After the timer has fired, `IsDowning`
        // stays set, so building continues until the next press.
        if (!IsDowning)
        {
            StopCoroutineTimer();
            if (DownPanel.blocksRaycasts)
                upButtonAni.Play("Normal", -1, 0f);
        }
    }

    private void StopCoroutineTimer()
    {
        IsDowning1 = false;
        if (this.startTimer != null)
        {
            this.StopCoroutine(this.startTimer);
            this.startTimer = null;
        }
    }

    /// <summary>
    /// `StartCoroutine` runs this up to the first yield before the caller stores the handle, so
    /// `StopCoroutineTimer` here stops any earlier timer, not this one.
    /// </summary>
    private IEnumerator StartTimer()
    {
        kuang.SetActive(false);
        StopCoroutineTimer();
        IsDowning1 = true;
        var wait = _table.TbGlobalConfig.HoldIntervalGeneral;
        yield return new WaitForSeconds(wait);
        buildingSpeed = 1;
        StartOutUpgrade();
    }

    private async void PlayFix()
    {
        fixIng = true;
        // `OnClickUp` has already checked the gold, set `_isUpgrading` and cleared the fix flag
        // before this runs.
        _playerData.SetGold((ulong)_playerData.gold - _upgradeCost);
        GContext.Publish(new ResAddEvent(1002));
        OnUpgradeBuildingFix buildingFix = new OnUpgradeBuildingFix();
        GContext.Publish(buildingFix);
        // The fix event's task result decides whether the next upgrade first returns the camera,
        // the same as after a drag.
        if (await buildingFix.ts.Task)
        {
            isdrag = true;
        }

        btn_icon.SetActive(!_campData.IsFix);
        btn_fix.SetActive(_campData.IsFix);

        // Data is rebuilt for the step after the fix, and `OnUpgradeComplete` clears
        // `_isUpgrading` and may chain further steps.
        BuildingData buildingData = new BuildingData();
        UpdataData(buildingData);
        UpdateAccount(buildingData);
        UpdateDataInfo(buildingData);
        OnUpgradeComplete(buildingData);
        fixIng = false;
    }

    public bool CheckIsCanUpgrading()
    {
        bool result = true;
        //检测钱是否足够
        if ((ulong)_playerData.gold < _upgradeCost)
        {
            GContext.Publish(new VibrationData(HapticTypes.Failure));
            using (var gEvent = GEvent.GameEvent("lack_resources"))
            {
                gEvent.AddContent("item_id", 1002)
                    .AddContent("lv", (int)GContext.container.Resolve<PlayerData>().lv);
            }

            //缺钱跳转 判断是否解锁
            if (GContext.container.Resolve<PlayerShopData>().IsShopOpen)
            {
                GContext.container.Resolve<GuideDataCenter>().TriggerGuide(_table.TbGlobalConfig.FixedGuidance,
                    "CampPanel");
                ToastPanel.Show(LocalizationMgr.GetText("UI_CampPanel_8"));
            }
            else
            {
                GContext.container.Resolve<GuideDataCenter>().TriggerGuide(_table.TbGlobalConfig.FixedGuidance,
                    "CampPanel", true);
            }

            result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns true only when a build step was queued and the area is not finished, which is the
    /// case where `StartClick` may arm the hold timer.
    /// </summary>
    private bool OnClickUp()
    {
        // Past the last area nothing can be built.
        if (_campData.AreaIndex >= _campData.AreaList.Count)
        {
            return false;
        }

        //检测钱是否足够
        if (!CheckIsCanUpgrading())
        {
            return false;
        }

        if (_campData.IsFix)
        {
            // A fix takes the place of a build step: the fix flag is cleared and `PlayFix` runs
            // the animation. False is returned so that no hold timer starts.
            _isUpgrading = true;
            _campData.SetIsFix(false);
            PlayFix();
            return false;
        }
        else
        {
            if (!fixIng)
            {
                var isNext = AddBuildingData();
                OnUpgradClick();
                // The area was finished by this step, so the button is disabled, its cost hidden
                // and hold-to-build stopped until the completed view takes over.
                if (isNext)
                {
                    EndClick();
                    EndOutUpgrade();
                    DownPanel.blocksRaycasts = false;
                    upButtonAni.Play("Disabled", 0, 0f);
                    costRoot.gameObject.SetActive(false);
                }

                return !isNext;
            }
        }

        return false;
    }

    /// <summary>
    /// Used by automatic building: it queues a step only when the queue is empty, so automatic mode
    /// keeps at most one pending step.
    /// </summary>
    private void OneBuildingData()
    {
        if (_campData.AreaIndex >= _campData.AreaList.Count)
        {
            return;
        }

        // Running out of gold during automatic building drops the latch and resets the button.
        if (!CheckIsCanUpgrading())
        {
            upButtonAni.Play("Normal", -1, 0f);
            IsDowning = false;
            return;
        }

        if (buildingDatas.Count == 0)
        {
            AddBuildingData();
        }
    }

    /// <summary>
    /// Snapshots the current step into a queued `BuildingData`, charges gold, then advances the
    /// camp. `UpdataData` refills the same object with the next step's data for `Upgrad` to
    /// publish. `curStep` is taken before advancing, so from AreaStep 4 of 10 the queued step
    /// animates to 5/10.
    /// </summary>
    private bool AddBuildingData()
    {
        var buildingData = new BuildingData();
        buildingData.upgradeTime = _upgradeTime;
        buildingData.turnOffTimeScale = _campData.constructionArea?.TurnOffTimeScale ?? 0;
        buildingData.curStep = _campData.AreaStep + 1;
        buildingData.areaStepCount = _campData.AreaStepCount;
        buildingDatas.Enqueue(buildingData);
        _playerData.SetGold((ulong)_playerData.gold - _upgradeCost);
        GContext.Publish(new ResAddEvent(1002));
        _campData.NextStep();
        UpdataData(buildingData);
        // The caller treats an area step counter of 0 after advancing as the last step of the
        // area.
        return buildingData.NextStep == 0;
    }

    public void OnUpgradClick()
    {
        // Only one step plays at a time; further steps wait in `buildingDatas` until
        // `OnUpgradeComplete` calls back here.
        if (_isUpgrading)
            return;
        if (buildingDatas.Count > 0)
        {
            _isUpgrading = true;
            // The top area ignores input while the step plays; `OnUpgradeComplete` restores it.
            top_area_canvas.blocksRaycasts = false;
            var buildingData = buildingDatas.Dequeue();
            StartCoroutine(Upgrad(buildingData));
            if (isdrag)
            {
                GContext.Publish(new SwitchVirtualCameraEvent
                {
                    type = 0,
                    isDrag = _campData.constructionArea?.TurnOffFreeLook != 1
                });
                isdrag = false;
            }
        }
        else
        {
            // An empty queue means there is nothing to play, so hold-to-build is ended.
            EndOutUpgrade();
        }
    }

    /// <summary>
    /// Steps paid for but not yet animated; taps made during an animation pile up here.
    /// </summary>
    private Queue<BuildingData> buildingDatas = new Queue<BuildingData>();

    public IEnumerator Upgrad(BuildingData buildingData)
    {
        if (isdrag)
        {
            // Gives the camera time to switch back after a drag before the step plays.
            yield return Awaiters.Seconds(0.8f);
        }

        // Every build step raises the player level by one.
        _playerData.SetLv((int)_playerData.lv + 1);
        // Toggling the particle object off and on restarts its effect for each step.
        particle.SetActive(false);
        particle.SetActive(true);
        UpdateAccount(buildingData);
        // Areas that turn off time scaling play every step at normal speed.
        if (buildingData.turnOffTimeScale == 1)
        {
            buildingSpeed = 1;
        }

        GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        OnUpgradeBuildingData upgradeEvt = new OnUpgradeBuildingData(EBuildingType.UpgradeBuilding, false);
        upgradeEvt.Speed = buildingSpeed;
        GContext.Publish(upgradeEvt);
        // Example: finishing step 5 of 10 targets a fill of 0.5.
        float fill_amount_target = (float)buildingData.curStep / buildingData.areaStepCount;
        using (var gEvent = GEvent.GameEvent("build_upgrade"))
        {
            gEvent.AddContent("building_id", _campData.Id)
                .AddContent("charge_count", GContext.container.Resolve<PlayerShopData>().GetBuyPaymentAmount())
                .AddContent("is_auto", IsDowning)
                .AddContent("hook_count", _playerData.GetEnergyRM());
            if (_campData.IsUpdataArea && levelItemDatas != null)
            {
                for (int i = 0; i < levelItemDatas.Count; i++)
                {
                    if (levelItemDatas[i].id == 1001)
                    {
                        gEvent.AddContent("reward_hook", levelItemDatas[i].count);
                    }
                    else if (levelItemDatas[i].id == 1002)
                    {
                        gEvent.AddContent("reward_cash", levelItemDatas[i].count);
                    }
                }
            }
        }

        // Example: an upgrade time of 2 s at speed 1.5 fills the bar in about 1.33 s.
        currentBar.DOFillAmount(fill_amount_target, buildingData.upgradeTime / buildingSpeed);
        // A listener of the upgrade event sets `CanContinue` when the building animation allows
        // the panel to go on.
        while (!upgradeEvt.CanContinue)
        {
            yield return null;
        }

        text_progress.text =
            LocalizationMgr.GetFormatTextValue("UI_CampPanel_9",
                $"{buildingData.curStep}/{buildingData.areaStepCount}");
        // The threshold tolerates float rounding when the area's last step fills the bar.
        if (fill_amount_target > 0.999f)
        {
            //非动画中，额外加一个完成奖励动效
            camp_target.Play("camp_target");
            yield return Awaiters.Seconds(1f);

            // 首先减少奖励计数
            if (levelItemDatas != null && levelItemDatas.Count > 1)
            {
                // Example: with rewardLen 4 and three drop items, slots 3 and 2 fire without
                // waiting, and the coroutine then waits for slot 1 to finish.
                for (int i = 1; i < levelItemDatas.Count; i++)
                {
                    rewardLen--;
                    bg_reward[rewardLen].ParticleAttractor();
                }
            }

            yield return bg_reward[rewardLen - 1].ParticleAttractor().AsIEnumerator();
        }

        // Passes the next step's timeline, start time and duration, filled by `UpdataData` in
        // `AddBuildingData`.
        GContext.Publish(new OnUpgradeBuildingData(EBuildingType.Next, true)
        {
            TimelineId = buildingData.NextTimelineId, StartTime = buildingData.NextStartTime,
            Duration = buildingData.NextDuration
        });

        if (buildingData.curStep == buildingData.areaStepCount)
        {
            _campData.ShowReward();
            yield return Awaiters.Seconds(0.5f);
        }

        // Refreshes the view for the new step and then decides whether to chain another step.
        UpdateDataInfo(buildingData);
        OnUpgradeComplete(buildingData);
    }

    private void OnUpgradeComplete(BuildingData buildingData)
    {
        // The guide state is read before `_isUpgrading` is cleared.
        bool flag = GContext.container.Resolve<GuideDataCenter>().IsGuide("CampPanel");
        _isUpgrading = false;
        top_area_canvas.blocksRaycasts = true;

        var rewardQCount = new CurRewardQCount();
        GContext.Publish(rewardQCount);
        // Pending rewards stop the chain only while the debug panel is shown; otherwise the count
        // is ignored.
        if ((DeBugPanel.isShow ? rewardQCount.count : 0) > 0)
        {
            upgradeButton.Up();
        }
        else
        {
            var isShowGuidance = new IsShowGuidance();
            GContext.Publish(isShowGuidance);
            // An active guide releases the button and ends hold-to-build, but steps that are
            // already queued still play below.
            if (flag || isShowGuidance.isShow)
            {
                upgradeButton.Up();
                EndOutUpgrade();
            }

            if (buildingDatas.Count > 0)
            {
                // Queued taps speed up each following step. Example: TapTimeScale 0.2 and
                // TapScaleMaxStep 3 cap the speed at 1.6.
                buildingSpeed += _table.TbGlobalConfig.TapTimeScale;
                float tap_max =
                    1f + _table.TbGlobalConfig.TapTimeScale * _table.TbGlobalConfig.TapScaleMaxStep;
                if (buildingSpeed > tap_max)
                {
                    buildingSpeed = tap_max;
                }

                OnUpgradClick();
            }
            else
            {
                DownPanel.blocksRaycasts = true;
                // In hold mode the speed rises by TimeScalePerStep up to `maxSpeed`, and one more
                // step is bought and played.
                if (IsDowning || IsDowning1)
                {
                    buildingSpeed += _table.TbGlobalConfig.TimeScalePerStep;
                    if (buildingSpeed > maxSpeed)
                    {
                        buildingSpeed = maxSpeed;
                    }

                    OneBuildingData();
                    OnUpgradClick();
                }
                else
                {
                    upButtonAni.Play("Normal");
                    costRoot.gameObject.SetActive(true);
                }
            }
        }
    }

    private async void OnRewardPanelClose(RewardPanelClose data)
    {
        DownPanel.blocksRaycasts = true;
        costRoot.gameObject.SetActive(true);
        // Waits one frame before asking the guide center whether a guide triggers here.
        await Awaiters.NextFrame;
        if (GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("CampPanel"))
        {
            EndOutUpgrade();
        }
        else
        {
            // A latched hold-to-build resumes building after the reward panel closes.
            if (IsDowning)
            {
                OneBuildingData();
                OnUpgradClick();
            }
            else
            {
                upButtonAni.Play("Normal");
            }

            // Plays the completed-view fade that `OnLastBuilding` deferred while rewards were
            // pending.
            if (isCampPanel_fade)
            {
                CampPanel_show2();
            }
        }
    }

    private void StartOutUpgrade()
    {
        kuang.SetActive(true);
        // The timer coroutine is finishing, so only its handle is dropped.
        startTimer = null;
        GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
        IsDowning = true;
        upButtonAni.Play("Pressed", -1, 0f);

        // Only a finger-style guide on this panel starts building here. Otherwise the chain
        // continues from `OnUpgradeComplete` of the step already playing.
        if (GContext.container.Resolve<GuideDataCenter>().curDefine != null
            && GContext.container.Resolve<GuideDataCenter>().curDefine.fingerType != 0
            && GContext.container.Resolve<GuideDataCenter>().curDefine.panelName ==
            "CampPanel")
        {
            OneBuildingData();
            OnUpgradClick();
        }

        GContext.Publish(new GuideNextEvent());
    }

    /// <summary>
    /// Returns the button to its idle state, cancels any hold timer and drops the latch; many paths
    /// call this to stop automatic building.
    /// </summary>
    private void EndOutUpgrade()
    {
        if (!DownPanel.blocksRaycasts)
            DownPanel.blocksRaycasts = true;
        upButtonAni.Play("Normal", -1, 0f);
        StopCoroutineTimer();
        IsDowning = false;
    }

    /// <summary>
    /// Like `OnCloseClick`, this releases hold-to-build first and does nothing while a step is
    /// animating.
    /// </summary>
    private async void ToCampSkyscraper()
    {
        if (IsDowning)
        {
            upgradeButton.Up();
            EndOutUpgrade();
        }

        if (_isUpgrading)
            return;
        var loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        canvasGroup.blocksRaycasts = false;
        // If the act fails to load, the cloud transition panel is given a callback that switches
        // to the act.
        if (await loadResourceService.Load("InfiniteBuildingAct"))
        {
            GContext.Publish(new UnloadActToNextAct("InfiniteBuildingAct", null, 0.5f));
        }
        else
        {
            var panelGo = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            panelGo.GetComponent<CloudTransitionPanel>().SetBtn(true, () =>
            {
                GContext.Publish(new UnloadActToNextAct("InfiniteBuildingAct", null, 0.5f));
            }, null);
        }

        canvasGroup.blocksRaycasts = true;
    }

    void OnDisable()
    {
        // Unregisters this instance and sends the player level to the user service, because
        // leveling happens here.
        GContext.container.Unregister<CampPanel>();
        var service = GContext.container.Resolve<IUserService>();
        service.SetPlayerLv(service.UserId, (int)_playerData.lv);
        service.UpdateProfileLv();
    }
}
