/*
 * Main HUD for the washing event. Start looks up child UI by fixed paths, refreshes the countdown
 * text every second and arms an idle timer. Update counts down the idle timer and, once it
 * expires, shows a finger hint whose animation depends on the mode chosen by the last Show call.
 * Guidance pauses the timer. An outside controller must call SetDataManager before the first
 * countdown tick and before any Show or Set*Info call, because these read the manager. It also
 * attaches button behaviour through the Set*ClickListener methods. LateUpdate pushes the current
 * energy to the battery widget every frame.
 */
using System;
using System.Security.Cryptography;
using asap.core;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 洗船事件主界面
/// </summary>
public class EventWashingPanel : BasePanel
{
    /// <summary>
    /// 是否引导过程中
    /// </summary>
    bool m_IsGuiding;
    /// <summary>
    /// 洗船事件数据管理
    /// </summary>
    private EventWashingDataManager m_DataManager;
    /// <summary>
    /// 完成小结
    /// </summary>
    public EventWashingConclusion conclusion_welldone;
    /// <summary>
    /// 良好小结
    /// </summary>
    public EventWashingConclusion conclusion_good;
    /// <summary>
    /// 笔刷6通道计数填充百分比
    /// </summary>
    public game.BrushChannelCounterFill brushChannelCounterFillPercentage;
    /// <summary>
    /// 手指指东瞄西
    /// </summary>
    public EventWashingFinger finger;
    /// <summary>
    /// 手势跟随
    /// </summary>
    public EventWashingGestureFollow gestureFollow;

    /// <summary>
    /// 手势跟随初始位置
    /// </summary>
    public Transform m_GestureInitTransform;
    /// <summary>
    /// 手势跟随速度
    /// </summary>
    public float m_GestureMoveSpeed = 60;
    /// <summary>
    /// Seconds without any key or mouse input before the finger hint appears; the default is 5.
    /// </summary>
    [Tooltip("最长允许无操作时间")]
    [SerializeField] private float m_MaximumAllowableTimeWithoutOperation = 5;
    
    /////////////////////////////////////////////// 标题界面 ///////////////////////////////////////////////
    /// <summary>
    /// 标题界面物体
    /// </summary>
    private GameObject obj_title;
    /// <summary>
    /// 标题船名
    /// </summary>
    private TMP_Text txt_title_name;
    /// <summary>
    /// 标题时间倒计时
    /// </summary>
    private TMP_Text txt_time;
    /// <summary>
    /// 标题介绍按钮 -> 问号
    /// </summary>
    private Button btn_introduction;
    /// <summary>
    /// 标题预览按钮 -> 按Y预览船
    /// </summary>
    private Button btn_preview;

    /////////////////////////////////////////////// 奖励界面 ///////////////////////////////////////////////
    /// <summary>
    /// 奖励界面物体
    /// </summary>
    private GameObject obj_reward;
    /// <summary>
    /// 奖励图标 -> 洗刷工具图标
    /// </summary>
    private Image img_icon_tool;
    /// <summary>
    /// 奖励进度条
    /// </summary>
    private Image img_reward_progress;
    /// <summary>
    /// 奖励阶段名称
    /// </summary>
    private TMP_Text txt_step_name;
    /// <summary>
    /// 奖励道具
    /// </summary>
    public RewardItemNew rewardItem;

    /////////////////////////////////////////////// 视点箭头 ///////////////////////////////////////////////
    /// <summary>
    /// 视点箭头界面物体
    /// </summary>
    private GameObject obj_viewpoint;
    /// <summary>
    /// 视点箭头 -> 左箭头
    /// </summary>
    private Button btn_left;
    /// <summary>
    /// 视点箭头 -> 右箭头
    /// </summary>
    private Button btn_right;
    
    /////////////////////////////////////////////// 电池 ///////////////////////////////////////////////
    /// <summary>
    /// 电池信息
    /// </summary>
    public EventWashingBatteryLevel electricityConsumption;
    
    /// <summary>
    /// 关闭 按钮
    /// </summary>
    private Button btn_close;

    /// <summary>
    /// 最长允许无操作时间中的计时
    /// </summary>
    private float m_OperationCDTimer;
    /// <summary>
    /// 最长允许无操作时间中的状态，0是正常捕获操作行为，1是已倒计时完毕，等待有操作时回复0状态
    /// </summary>
    private int m_State;
    /// <summary>
    /// 洗船事件界面功能类型，0是避免擦除误操作的界面，1是避免涂色误操作的界面
    /// </summary>
    private int m_FunctionType;
    
    /// <summary>
    /// 游戏结束按钮（游戏完结界面）
    /// </summary>
    private Button btn_game_over;
    /// <summary>
    /// 游戏结束界面物体（游戏完结界面）
    /// </summary>
    private GameObject obj_game_over;
    /// <summary>
    /// 游戏结束文本（游戏完结界面）
    /// </summary>
    private GameObject obj_text_final;
    
    // Start is called before the first frame update
    protected override void Start()
    {
        // These lookups fill the fields used by everything below, so they must run before the
        // countdown subscription and before base.Start.
        InitTitle();
        InitArraw();
        InitBattery();
        InitReward();
        InitFinger();
        InitGestureFollow();
        
        // Find returns null when a child path is absent, and the chained GetComponent call then
        // throws.
        btn_close = transform.Find("root/Btn_close").GetComponent<Button>();

        InitGameOver();
        
        // 倒计时
        Observable.Interval(TimeSpan.FromSeconds(1.0)).Subscribe(_ =>
        {
            // AddTo(this) ties the one-second subscription to this component, so it is disposed
            // when the panel is destroyed; the remaining time is formatted by
            // ConvertTools.ConvertTime2 into the localized "UI_COMMON_end" text.
            txt_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(m_DataManager.RemainingTime));
        }).AddTo(this);
        
        // The idle timer starts full, and state 0 means a timeout may still fire.
        m_OperationCDTimer = m_MaximumAllowableTimeWithoutOperation;
        m_State = 0;
        m_IsGuiding = false;
        
        // The base panel start runs only after all of this panel's fields are in place.
        base.Start();
    }
    
    void Update()
    {
        // 引导过程中停止计时，并且完成引导时恢复最长允许无操作时间默认值以及计时
        if(m_IsGuiding)
        {
            // While guiding, neither input nor time affects the timer; InitGuidance and
            // CompleteGuidance reset it.
            return;
        }

        // Any key or mouse button held or pressed this frame counts as activity: the timer is
        // refilled, the state is rearmed and any visible finger hint is removed.
        if (Input.anyKey || Input.anyKeyDown)
        {
            m_OperationCDTimer = m_MaximumAllowableTimeWithoutOperation;
            m_State = 0;

            StopTimeoutHandling();
        }
        else
        {
            // Example: with the default 5 and no input, the timer drops below zero after about 5
            // seconds of frames.
            m_OperationCDTimer -= Time.deltaTime;
        }
        
        // Since m_State becomes 1, the hint fires once per idle spell even though the timer keeps
        // falling; it is suppressed while the game-over view is active.
        if (m_OperationCDTimer < 0 && m_State == 0 && !(obj_game_over != null && obj_game_over.activeSelf))
        {
            m_State = 1;

            TimeoutHandling();
        }
    }

    void LateUpdate()
    {
        if (m_DataManager != null && electricityConsumption != null)
        {
            // This runs after Update each frame. The null checks cover frames before
            // SetDataManager is called and an unassigned battery widget.
            electricityConsumption.SetPercentage(m_DataManager.WashingData.Energy);
        }
    }

    protected override void OnDestroy()
    {
        // Listeners added in Start or by the Set*ClickListener methods are cleared before the base
        // panel cleanup.
        btn_introduction.onClick.RemoveAllListeners();
        btn_preview.onClick.RemoveAllListeners();
        btn_close.onClick.RemoveAllListeners();
        btn_left.onClick.RemoveAllListeners();
        btn_right.onClick.RemoveAllListeners();
        btn_game_over.onClick.RemoveAllListeners();

        base.OnDestroy();
    }
    
    
    /// <summary>
    /// 检测是否触发引导
    /// </summary>
    /// <returns></returns>
    public bool InitGuidance()
    {
        // The guide system is asked whether the "EventWashingPanel" guide should start now; the
        // answer is stored so Update pauses the idle timer.
        m_IsGuiding = GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventWashingPanel","","");
        if (m_IsGuiding)
        {
            // 完成引导时恢复最长允许无操作时间默认值以及计时
            m_OperationCDTimer = m_MaximumAllowableTimeWithoutOperation;
            m_State = 0;
            
            // A finger hint that is already showing is removed so it does not overlap the guide.
            StopTimeoutHandling();
        }
        // The caller learns whether the guide took over the panel.
        return m_IsGuiding;
    }

    /// <summary>
    /// 引导事件完成，解除过程中状态
    /// </summary>
    public void CompleteGuidance()
    {
        // The timer is refilled to its full length so the player gets a full idle interval after
        // the guide ends.
        m_IsGuiding = false;
        m_OperationCDTimer = m_MaximumAllowableTimeWithoutOperation;
        m_State = 0;
    }

    /// <summary>
    /// 设置数据管理
    /// </summary>
    public void SetDataManager(EventWashingDataManager dataManager)
    {
        // This is the only place in this class that assigns m_DataManager, which the countdown,
        // LateUpdate, StartConclusion and all the Set*Info methods read.
        m_DataManager = dataManager;
    }
    
    /// <summary>
    /// 隐藏所有界面物体
    /// </summary>
    void HideAllExceptBtnClose()
    {
        // Each section is null-checked so the panel works with missing inspector references.
        if (obj_title != null)
        {
            obj_title.gameObject.SetActive(false);
        }
        if (obj_reward != null)
        {
            obj_reward.gameObject.SetActive(false);
        }
        if (obj_viewpoint != null)
        {
            obj_viewpoint.gameObject.SetActive(false);
        }
        if (finger != null)
        {
            finger.gameObject.SetActive(false);
        }
        if (electricityConsumption != null)
        {
            electricityConsumption.gameObject.SetActive(false);
        }
        if (gestureFollow != null)
        {
            gestureFollow.gameObject.SetActive(false);
        }
        if (conclusion_welldone != null)
        {
            conclusion_welldone.gameObject.SetActive(false);
        }
        if (conclusion_good != null)
        {
            conclusion_good.gameObject.SetActive(false);
        }
        if (obj_game_over != null)
        {
            obj_game_over.gameObject.SetActive(false);
        }
        if (btn_close != null)
        {
            // The close button is forced visible because ShowForAllGameOver and ShowForShipOver
            // hide it.
            btn_close.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示当前事件供玩家操作，用于避免擦除误操作的界面
    /// </summary>
    public void ShowForRemove()
    {
        // 关掉所有界面
        m_FunctionType = 0;
        // Leaving guidance through a Show call lets Update count again from the current timer
        // value; the timer is not refilled here.
        m_IsGuiding = false;
        
        // Everything is hidden first, so the mode's sections can be turned on without leftovers
        // from the previous mode.
        HideAllExceptBtnClose();
        
        // Remove mode shows neither the viewpoint arrows nor any brush counter change.
        SetTitleVisible(true);
        SetRewardVisible(true);
        SetBatteryVisible(true);
        SetElectricityConsumptionVisible(true);
        
        // These setters read the data manager, so SetDataManager must already have been called.
        SetTitleInfo();
        SetBatteryInfo();
        SetRewardInfo();
        
        // The gesture marker is snapped back to its start pose and then hidden until
        // SetGestureFollowPosition shows it again.
        InitGestureFollow();
        SetGestureFollowVisible(false);
    }

    /// <summary>
    /// 显示当前事件供玩家操作，用于避免擦除误操作的界面
    /// </summary>
    public void ShowForCleaning()
    {
        // 关掉所有界面
        m_FunctionType = 0;
        m_IsGuiding = false;
        
        // This is the same hiding step as in remove mode, so sections from the previous mode do
        // not stay visible.
        HideAllExceptBtnClose();
        
        SetTitleVisible(true);
        SetRewardVisible(true);
        SetBatteryVisible(true);
        // Inverse is turned off and the counter component is disabled, so counting stays idle
        // until it is enabled again.
        ResetBrushChannelCounterFillAndInverse(false, false);
        SetElectricityConsumptionVisible(true);
        
        SetTitleInfo();
        SetBatteryInfo();
        SetRewardInfo();
        
        InitGestureFollow();
        SetGestureFollowVisible(false);
    }

    /// <summary>
    /// 显示当前事件供玩家操作，用于避免涂色误操作的界面
    /// </summary>
    public void ShowForPainting()
    {
        // 关掉所有界面
        m_FunctionType = 1;
        // Function type 1 makes a later idle timeout play the painting finger animation.
        m_IsGuiding = false;
        
        HideAllExceptBtnClose();
        
        SetTitleVisible(true);
        SetRewardVisible(true);
        SetBatteryVisible(true);
        // The counter is reset here in the same way as in cleaning mode.
        ResetBrushChannelCounterFillAndInverse(false, false);
        // Painting is the only mode that shows the viewpoint arrows.
        SetArrowVisible(true);
        SetElectricityConsumptionVisible(true);
        
        SetTitleInfo();
        SetBatteryInfo();
        SetRewardInfo();
        
        InitGestureFollow();
        SetGestureFollowVisible(false);
    }


    /// <summary>
    /// 显示游戏完结界面
    /// </summary>
    public void ShowForAllGameOver()
    {
        // The layout is the same as ShowForShipOver except that the final text is shown and the
        // gesture marker is not repositioned. With the close button hidden, the game-over confirm
        // button, which gets the same listener, is the exit.
        m_IsGuiding = false;
        
        if (obj_title != null)
        {
            obj_title.gameObject.SetActive(false);
        }
        if (obj_reward != null)
        {
            obj_reward.gameObject.SetActive(false);
        }
        if (obj_viewpoint != null)
        {
            obj_viewpoint.gameObject.SetActive(false);
        }
        SetBatteryVisible(false);
        if (finger != null)
        {
            finger.gameObject.SetActive(false);
        }
        if (gestureFollow != null)
        {
            gestureFollow.gameObject.SetActive(false);
        }
        if (conclusion_welldone != null)
        {
            conclusion_welldone.gameObject.SetActive(false);
        }
        if (conclusion_good != null)
        {
            conclusion_good.gameObject.SetActive(false);
        }
        if (btn_close != null)
        {
            btn_close.gameObject.SetActive(false);
        }
        if (obj_game_over != null)
        {
            // An active game-over object also stops Update from raising the idle hint.
            obj_game_over.gameObject.SetActive(true);
        }
        if (obj_text_final != null)
        {
            // The final text appears only in the all-game-over view.
            obj_text_final.gameObject.SetActive(true);
        }
        
        SetGestureFollowVisible(false);
    }
    /// <summary>
    /// 显示完成界面
    /// </summary>
    public void ShowForShipOver()
    {
        m_IsGuiding = false;
        if (obj_title != null)
        {
            obj_title.gameObject.SetActive(false);
        }
        if (obj_reward != null)
        {
            obj_reward.gameObject.SetActive(false);
        }
        if (obj_viewpoint != null)
        {
            obj_viewpoint.gameObject.SetActive(false);
        }
        SetBatteryVisible(false);
        if (finger != null)
        {
            finger.gameObject.SetActive(false);
        }
        if (gestureFollow != null)
        {
            gestureFollow.gameObject.SetActive(false);
        }
        if (conclusion_welldone != null)
        {
            conclusion_welldone.gameObject.SetActive(false);
        }
        if (conclusion_good != null)
        {
            conclusion_good.gameObject.SetActive(false);
        }
        if (btn_close != null)
        {
            btn_close.gameObject.SetActive(false);
        }
        if (obj_game_over != null)
        {
            obj_game_over.gameObject.SetActive(true);
        }
        if (obj_text_final != null)
        {
            // The ship-over view hides the final text and keeps only the finished panel.
            obj_text_final.gameObject.SetActive(false);
        }
        // The gesture marker is returned to its start pose here, unlike in ShowForAllGameOver.
        InitGestureFollow();
        SetGestureFollowVisible(false);
    }

    /// <summary>
    /// 开始小结
    /// </summary>
    public void StartConclusion()
    {
        if (m_DataManager == null)
        {
            // Without a data manager there is no step to read, so no conclusion plays.
            return;
        }

        // The step's ShowID chooses the summary: 0 plays the well-done one, 1 plays the good one,
        // and any other value plays nothing.
        var step = m_DataManager.GetCurrentEventStep();
        if (step.ShowID == 0)
        {
            conclusion_welldone.StartConclusion();
            return;
        }

        if (step.ShowID == 1)
        {
            conclusion_good.StartConclusion();
        }
    }

    /// <summary>
    /// 设置小结是否可见
    /// </summary>
    public void ResetConclusion(bool isVisible)
    {
        
    }

    /// <summary>
    /// 重置笔刷6通道计数填充百分比
    /// </summary>
    public void ResetBrushChannelCounterFillAndInverse(bool inverse, bool enabled = true)
    {
        // The enabled parameter defaults to true, but every Show method in this class passes
        // false.
        if (brushChannelCounterFillPercentage != null)
        {
            brushChannelCounterFillPercentage.Inverse = inverse;
            brushChannelCounterFillPercentage.enabled = enabled;
        }
    }
    /// <summary>
    /// 获取遗漏填充百分比
    /// </summary>
    public float GetFillOmitPercentage()
    {
        if (brushChannelCounterFillPercentage != null)
        {
            // The value is read from the static BrushChannelCounterFill.OmitPercentage; the
            // instance field only decides whether it is read, giving 0 when it is unassigned.
            return game.BrushChannelCounterFill.OmitPercentage;
        }
        return 0;
    }

    public void StartCountingFill()
    {
        if (brushChannelCounterFillPercentage != null)
        {
            // Like StopCountingFill and ResetBrushChannelCounterData, this only forwards the call
            // and does nothing when no counter is assigned.
            brushChannelCounterFillPercentage.StartCounting();
        }
    }

    public void StopCountingFill()
    {
        if (brushChannelCounterFillPercentage != null)
        {
            brushChannelCounterFillPercentage.StopCounting();
        }
    }

    public void ResetBrushChannelCounterData()
    {
        if (brushChannelCounterFillPercentage != null)
        {
            brushChannelCounterFillPercentage.ResetData();
        }
    }
    
    /// <summary>
    /// 初始化 指头动画控制对象
    /// </summary>
    private void InitFinger()
    {
    }

    /// <summary>
    /// 设置指头动画控制对象的可见性
    /// </summary>
    public void SetFingerVisible(bool isVisible)
    {
        // There is no null check here; TimeoutHandling and StopTimeoutHandling check finger before
        // calling this.
        finger.gameObject.SetActive(isVisible);
    }


    /// <summary>
    /// 初始化手势跟随
    /// </summary>
    protected void InitGestureFollow()
    {
        // With no start transform the marker keeps its current pose; gestureFollow itself must
        // still be assigned for the lines below.
        if (m_GestureInitTransform == null)
        {
            return;
        }
        
        // World position and rotation are copied, but the scale is copied local to local.
        gestureFollow.transform.position = m_GestureInitTransform.position;
        gestureFollow.transform.rotation = m_GestureInitTransform.rotation;
        gestureFollow.transform.localScale = m_GestureInitTransform.localScale;
        
    }

    /// <summary>
    /// 设置手势跟随位置
    /// </summary>
    public void SetGestureFollowPosition(Vector3 position)
    {
        // The move uses m_GestureMoveSpeed, e.g. 60 units per second over 180 units takes 3
        // seconds.
        gestureFollow.SetFollowPosition(position, m_GestureMoveSpeed);
    }

    /// <summary>
    /// 设置手势跟随可见性
    /// </summary>
    public void SetGestureFollowVisible(bool isVisible)
    {
        gestureFollow.gameObject.SetActive(isVisible);
    }

    
    /// <summary>
    /// 初始化 标题界面
    /// </summary>
    private void InitTitle()
    {
        // All paths are relative to this panel and must match the prefab hierarchy exactly.
        obj_title = transform.Find("root/title").gameObject;
        txt_title_name = transform.Find("root/title/Txt_titleName").GetComponent<TMP_Text>();
        txt_time = transform.Find("root/title/Txt_time").GetComponent<TMP_Text>();
        btn_introduction = transform.Find("root/title/Btn_questionmark").GetComponent<Button>();
        // Only the question-mark button is bound here; the preview button has no action until
        // SetBtnPreviewClickListener is called.
        btn_introduction.onClick.AddListener(OnBtnQuestionmark);
        btn_preview = transform.Find("root/title/Btn_preview").GetComponent<Button>();
    }

    /// <summary>
    /// 设置 标题界面可见性
    /// </summary>
    public void SetTitleVisible(bool isVisible)
    {
        obj_title.SetActive(isVisible);
    }

    /// <summary>
    /// 点击介绍信息 -> 问号
    /// </summary>
    private async void OnBtnQuestionmark()
    {
        // The popup is shown first, and this panel is hidden once that show completes; the popup's
        // close button reverses the swap.
        await UIManager.Instance.ShowUI(m_DataManager.GetCurrentInfoPopupPanel());
        UIManager.Instance.HideUI(UITypes.EventWashingPanel);
    }

    /// <summary>
    /// 设置 预览按钮点击响应事件
    /// </summary>
    public void SetBtnPreviewClickListener(UnityAction listener)
    {
        // Clearing first makes repeated calls replace the action instead of stacking it; passing
        // null leaves the button with no action.
        btn_preview.onClick.RemoveAllListeners();
        if (listener != null)
        {
            btn_preview.onClick.AddListener(listener);
        }
    }
    
    /// <summary>
    /// 设置 标题界面部分信息
    /// </summary>
    public void SetTitleInfo()
    {
        // The ship name is inserted into the "UI_EventWashingPanel_1" format. The time is also set
        // here so the text is correct before the first one-second tick.
        txt_title_name.text = LocalizationMgr.GetFormatTextValue("UI_EventWashingPanel_1", m_DataManager.GetShipName());
        txt_time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", ConvertTools.ConvertTime2(m_DataManager.RemainingTime));
    }

    
    /// <summary>
    /// 初始化奖励部分
    /// </summary>
    void InitReward()
    {
        obj_reward = transform.Find("root/reward").gameObject;
        img_icon_tool = transform.Find("root/reward/bg_reward/icon_tool").GetComponent<Image>();
        img_reward_progress = transform.Find("root/reward/bg_reward/bg_bar/Img_bar").GetComponent<Image>();
        txt_step_name = transform.Find("root/reward/bg_reward/Txt_stepName").GetComponent<TMP_Text>();

        // The progress bar starts empty until UpdateSingleProgress is called.
        img_reward_progress.fillAmount = 0;
    }
    /// <summary>
    /// 设置奖励部分可见性
    /// </summary>
    public void SetRewardVisible(bool isVisible)
    {
        obj_reward.SetActive(isVisible);
    }


    public void UpdateSingleProgress(float ratio)
    {
        // Image.fillAmount clamps the ratio to the 0 to 1 range, so 1.3 shows as full.
        img_reward_progress.fillAmount = ratio;
    }
    
    /// <summary>
    /// 设置奖励部分信息
    /// </summary>
    public void SetRewardInfo()
    {
        // The current step supplies the tool icon, the step name and the reward.
        var eventStep = m_DataManager.GetCurrentEventStep();
        
        // The icon sprite is loaded through the UI service under this panel's name.
        GContext.container.Resolve<IUIService>().SetImageSprite(img_icon_tool, eventStep.Icon, BasePanel.PanelName);
        
        txt_step_name.text = LocalizationMgr.GetText(eventStep.Name_l10n_key);

        // A step with no gift icon shows the item built from its DropID; otherwise the gift icon
        // is shown together with the drop id.
        if (string.IsNullOrEmpty(eventStep.GiftIcon))
        {
            ItemData item = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(eventStep.DropID, 0);
            
            rewardItem.SetRewardPopupData(item, true);
        }
        else
        {
            rewardItem.SetDropIcon(eventStep.GiftIcon,eventStep.DropID);
        }
    }


    /// <summary>
    /// 初始化 视点箭头界面
    /// </summary>
    private void InitArraw()
    {
        // The arrow buttons get no action until SetBtnArrayClickListener is called.
        obj_viewpoint = transform.Find("root/viewpoint").gameObject;
        btn_left = transform.Find("root/viewpoint/left").GetComponent<Button>();
        btn_right = transform.Find("root/viewpoint/right").GetComponent<Button>();
    }
    /// <summary>
    /// 设置 视点箭头界面可见性
    /// </summary>
    public void SetArrowVisible(bool isVisible)
    {
        obj_viewpoint.SetActive(isVisible);
    }
    /// <summary>
    /// 设置点击箭头的响应事件
    /// </summary>
    public void SetBtnArrayClickListener(UnityAction left, UnityAction right)
    {
        // Each arrow is replaced on its own, so a null argument leaves only that arrow without an
        // action.
        btn_left.onClick.RemoveAllListeners();
        if (left != null)
        {
            btn_left.onClick.AddListener(left);
        }
        btn_right.onClick.RemoveAllListeners();
        if (right != null)
        {
            btn_right.onClick.AddListener(right);
        }
    }
    

    /// <summary>
    /// 初始化电池（耗电）界面
    /// </summary>
    private void InitBattery()
    {
    }
    
    /// <summary>
    /// 设置电池界面可见性
    /// </summary>
    public void SetBatteryVisible(bool isVisible)
    {
        // This dereferences the battery widget directly, so the inspector field must be assigned.
        electricityConsumption.gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// 设置电池界面的耗电动画对象可见性
    /// </summary>
    public void SetElectricityConsumptionVisible(bool isVisible)
    {
    }
    /// <summary>
    /// 设置电池界面信息
    /// </summary>
    public void SetBatteryInfo()
    {
        // The token shown on the battery widget comes from the data manager.
        electricityConsumption.UpdateToken(m_DataManager.GetToken());
    }
    
    /// <summary>
    /// 电量不足的情况
    /// </summary>
    public void SetEnergyShortage()
    {
        // The shortage and enough states are handled entirely by the battery widget.
        electricityConsumption.SetEnergyShortage();
    }

    /// <summary>
    /// 电量足够的情况
    /// </summary>
    public void SetEnergyEnough()
    {
        electricityConsumption.SetEnergyEnough();
    }
   
    /// <summary>
    /// 设置关闭按钮点击响应事件
    /// </summary>
    public void SetBtnCloseClickListener(UnityAction listener)
    {
        // The close button and the game-over confirm button share one listener, so both exits do
        // the same thing; both are cleared first so listeners never stack.
        btn_close.onClick.RemoveAllListeners();
        btn_game_over.onClick.RemoveAllListeners();
        if (listener != null)
        {
            btn_close.onClick.AddListener(listener);
            btn_game_over.onClick.AddListener(listener);
        }
    }
    

    /// <summary>
    /// 触发超时处理
    /// </summary>
    private void TimeoutHandling()
    {
        // With no finger assigned, a timeout shows nothing.
        if (finger == null)
        {
            return;
        }
        
        // 显示指头动画、开启动画
        SetFingerVisible(true);
        // Mode 1, set only by ShowForPainting, plays "finger_loop_wash"; every other mode plays
        // "finger_loop_wash2".
        if (m_FunctionType == 1)
        {
            finger.PlayAnimationForPainting();
        }
        else
        {
            finger.PlayAnimationDefault();
        }
    }

    /// <summary>
    /// 停止超时处理
    /// </summary>
    private void StopTimeoutHandling()
    {
        if (finger == null)
        {
            return;
        }
        
        // The Animator is stopped before the object is hidden, so the next hint starts from a
        // fresh Play.
        finger.SetAnimationEnabled(false);
        SetFingerVisible(false);
    }

    /// <summary>
    /// 连续操作
    /// </summary>
    public void ContinuousOperation()
    {
        // This refills the timer without changing m_State or hiding the finger. A hint that is
        // already showing stays until real input arrives, and once m_State is 1 no new hint can
        // fire.
        m_OperationCDTimer = m_MaximumAllowableTimeWithoutOperation;
    }


    /// <summary>
    /// 初始化完成界面
    /// </summary>
    private void InitGameOver()
    {
        // The confirm button is nested two levels under the finished panel, and its listener is
        // set through SetBtnCloseClickListener.
        obj_game_over = transform.Find("root/Obj_finished").gameObject;
        btn_game_over = transform.Find("root/Obj_finished/Btn_confirm/btn_green").GetComponent<Button>();
        obj_text_final = transform.Find("root/Obj_finished/text_final").gameObject;
    }
}
