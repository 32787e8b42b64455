/*
 * Runs the sand-dig event panel, which shows a window of up to five stage rewards with a progress
 * bar, the dig-ticket count, the current stage title and a countdown to the event's end. Start
 * resolves DiggingGameManager and its server data, then fills the view. After that the panel
 * reacts to published events: a new stage advances the bar and title, a prop update refreshes the
 * count, an added item plays a flying-reward effect, and a closed reward panel rebuilds the reward
 * window. Closing by button or by timeout resets the manager, drops all subscriptions and
 * publishes a move to the fishing act.
 */
using DG.Tweening;
using game;
using System;
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using PlayFab;
using Script.RuntimeScript;
using Script.RuntimeScript.model.Data;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventSandDigPanelLogic : BasePanel
{
    /// <summary>
    /// The five stage-reward slots in display order; in UpdateReward, slot i shows the stage at
    /// startIndex + i.
    /// </summary>
    private List<RewardItemNew> _clampRewards = new List<RewardItemNew>();
    /// <summary>
    /// Holds every subscription made in AddEvent, so ClearEvent ends them all at once.
    /// </summary>
    private CompositeDisposable _disposable = new CompositeDisposable();
    /// <summary>
    /// Window size, matching the five slot fields and the one-fifth bar steps used in
    /// UpdateRewardBar and UpdateReward.
    /// </summary>
    private const int ShowRewardCount = 5;

    private DiggingGameManager _manager;
    private SandDigServerData _serverData;
    private Timer _timer;
    private RewardItemNew _flyRewardEffect;

    private RectTransform _offset;
    private GameObject _root;
    private RectTransform _reward1;
    private RectTransform _reward2;
    private RectTransform _reward3;
    private RectTransform _reward4;
    private RectTransform _reward5;
    private RectTransform _finished;
    private GameObject icon_ticket;
    private RectTransform _flyReward;
    private Image _bar;
    private Image _ticket;
    private Button _questionmark;
    private Button _supply;
    private Button _confirm;
    private Button _close;
    private TextMeshProUGUI _titleName;
    private TextMeshProUGUI _time;
    private TextMeshProUGUI _num;
    private Animator _Container;

    /// <summary>
    /// Exposes the "root" RectTransform that holds the panel content.
    /// </summary>
    public Transform Root
    {
        get { return _offset; }
    }

    private void Awake()
    {
        _offset = GetCmp<RectTransform>("root");
        _root = GetObj("root");
        _reward1 = GetCmp<RectTransform>("root/title/bg_bar/layout_reward/Obj_reward1");
        _reward2 = GetCmp<RectTransform>("root/title/bg_bar/layout_reward/Obj_reward2");
        _reward3 = GetCmp<RectTransform>("root/title/bg_bar/layout_reward/Obj_reward3");
        _reward4 = GetCmp<RectTransform>("root/title/bg_bar/layout_reward/Obj_reward4");
        _reward5 = GetCmp<RectTransform>("root/title/bg_bar/layout_reward/Obj_reward5");
        _finished = GetCmp<RectTransform>("root/Obj_finished");
        _flyReward = GetCmp<RectTransform>("root/Obj_flyReward");
        _bar = GetCmp<Image>("root/title/bg_bar/Img_bar");
        icon_ticket = GetObj("root/icon_ticket");
        _ticket = GetCmp<Image>("root/icon_ticket/Txt_num/Img_ticket");
        _questionmark = GetCmp<Button>("root/title/Btn_questionmark");
        _supply = GetCmp<Button>("root/title/Btn_supply");
        _confirm = GetCmp<Button>("root/Obj_finished/Btn_confirm/btn_green");
        _close = GetCmp<Button>("root/Btn_close");
        _titleName = GetCmp<TextMeshProUGUI>("root/title/Txt_titleName");
        _time = GetCmp<TextMeshProUGUI>("root/title/Txt_time");
        _num = GetCmp<TextMeshProUGUI>("root/icon_ticket/Txt_num");
        _Container = GetCmp<Animator>("root/Obj_finished/Btn_confirm/btn_green/Ani_Container");
    }

    private T GetCmp<T>(string path) where T : Component
    {
        return UIScriptBase.UIUtils.GetCmp<T>(transform, path);
    }

    private GameObject GetObj(string path)
    {
        return UIScriptBase.UIUtils.GetObj(transform, path);
    }

    private Transform GetTrans(string path)
    {
        return UIScriptBase.UIUtils.GetTrans(transform, path);
    }

    protected override void Start()
    {
        // base.Start runs first, and the subscriptions are made before the view is filled for the
        // first time.
        base.Start();
        AddEvent();
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(nameof(UITypes.EventSandDigPanel));
        // Slots are added in Obj_reward1 to Obj_reward5 order, so the list index matches the
        // on-screen position.
        _clampRewards.Add(_reward1.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward2.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward3.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward4.GetComponent<RewardItemNew>());
        _clampRewards.Add(_reward5.GetComponent<RewardItemNew>());
        _flyRewardEffect = _flyReward.GetComponent<RewardItemNew>();
        _flyReward.gameObject.SetActive(false);
        _finished.gameObject.SetActive(false);
        _supply.gameObject.SetActive(false);
        _close.onClick.AddListener(OnCloseBtn);
        _confirm.onClick.AddListener(OnCloseBtn);
        _questionmark.onClick.AddListener(OnHelpBtn);

        // _manager and _serverData must be set here, before UpdateReward, UpdateView and ShowTime,
        // because all three read them.
        _manager = GContext.container.Resolve<DiggingGameManager>();
        _serverData = _manager.DataModel.GetServerData();
        
        UpdateReward();
        UpdateView();
        ShowTime();
    }

    public void AddEvent()
    {
        GContext.OnEvent<EventSandDigNewClamp>().Subscribe(OnPassClamp).AddTo(_disposable);
        GContext.OnEvent<EventSandDigPropUpdate>().Subscribe(OnUpdateDigCount).AddTo(_disposable);
        GContext.OnEvent<EventSandDigAddItem>().Subscribe(OnFlyReward).AddTo(_disposable);
        GContext.OnEvent<RewardPanelClose>().Subscribe(OnCloseAwardPanel).AddTo(_disposable);
    }

    private void OnCloseAwardPanel(RewardPanelClose data)
    {
        UpdateReward();
    }

    public void ClearEvent()
    {
        _disposable.Dispose();
    }
    
    private void OnHelpBtn()
    {
        UIManager.Instance.ShowUI(UITypes.EventSandDigInfoPopupPanel);
    }

    private void OnCloseBtn()
    {
        DiggingGameManager manager = GContext.container.Resolve<DiggingGameManager>();
        // Closing is ignored while the manager blocks clicks or when the game state is neither
        // Going nor Finish.
        if (manager.IsCanClick == false ||
            (manager.GameState != SandDigGameState.Going && manager.GameState != SandDigGameState.Finish))
        {
            return;
        }
        // The manager goes back to Normal, and both its broad logic's subscriptions and this
        // panel's are cleared, before the panel is destroyed and the fishing act is requested.
        manager.GameState = SandDigGameState.Normal;
        manager.BroadLogic?.ClearEvent();
        ClearEvent();
        UIManager.Instance.DestroyUI(UITypes.EventSandDigPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct"));
    }

    private void OnPassClamp(EventSandDigNewClamp obj)
    {
        UpdateRewardBar();
        UpdateView();
    }

    private void UpdateView()
    {
        UpdateDigCount();

        // The ticket icon is only set for a positive prop id; otherwise the image keeps its
        // current sprite.
        int ticketId = GContext.container.Resolve<DiggingGameManager>().GetActivityPropId();
        if (ticketId > 0)
        {
            Item itemData = GContext.container.Resolve<Tables>().GetItemData(ticketId);
            GContext.container.Resolve<IUIService>().SetImageSprite(_ticket, itemData.Icon, PanelName);
        }
        
        bool isPassAllClamps = GContext.container.Resolve<DiggingGameManager>().IsPassAllClamps();
        // Once every stage is passed, the ticket counter is hidden and the finished block with its
        // confirm button is shown.
        icon_ticket.SetActive(!isPassAllClamps);
        _finished.gameObject.SetActive(isPassAllClamps);
        
        int curClampIndex = GContext.container.Resolve<DiggingGameManager>().GetCurClampIndex();
        // The stage index is zero-based, so index 0 is shown as stage 1 of the total.
        curClampIndex++;
        int allClampCount = GContext.container.Resolve<DiggingGameManager>().GetAllClampCount();
        var titleContent = LocalizationMgr.GetFormatTextValue("UI_EventSandDigPanel_1", curClampIndex, allClampCount);
        _titleName.text = titleContent;
    }
    
    private void OnUpdateDigCount(EventSandDigPropUpdate data)
    {
        UpdateDigCount();
    }
    
    private async void OnFlyReward(EventSandDigAddItem item)
    {
        // Builds a one-off ItemData from the event and places the shared fly-reward object at the
        // event's position. The object is hidden again only after both animations have been
        // awaited in order.
        ItemData itemData = new ItemData();
        itemData.id = item.Id;
        itemData.count = item.Count;
        _flyReward.transform.position = item.Pos;
        _flyReward.gameObject.SetActive(true);
        _flyRewardEffect.SetRewardPopupData(itemData);
        await _flyRewardEffect.PlayClose();
        await _flyRewardEffect.ParticleAttractor(false);
        _flyReward.gameObject.SetActive(false);
    }

    private void UpdateDigCount()
    {
        // A zero or negative count is shown as a red 0 through a TextMeshPro color tag, instead of
        // the formatted number.
        if (_manager.DataModel.GetDigCount() <= 0)
        {
            _num.text = "<color=red>0</color>";
            return;
        }
        _num.text = ConvertTools.GetNumberString(_manager.DataModel.GetDigCount());
    }

    private void UpdateRewardBar()
    {
        // Each new stage adds one fifth of the bar, one per slot, and ShowData is published after
        // the 0.5 s fill ends; UpdateReward sets the fill directly from data.
        float to = _bar.fillAmount + 0.2f;
        _bar.DOFillAmount(to, 0.5f)
            .OnComplete(() => { GContext.Publish(new ShowData()); });
    }
    
    private void UpdateReward()
    {
        int finishClampId = _serverData.ClampId;
        int finishIndex;
        // A negative ClampId means every stage is finished, so finishIndex equals the stage count.
        // A stage id missing from AllClamps gives -1 from IndexOf, which falls into the first
        // branch below.
        if (finishClampId < 0)
        {
            finishIndex = _manager.DataModel.AllClamps.Count;
        }
        else
        {
            finishIndex = _manager.DataModel.AllClamps.IndexOf(finishClampId);
        }
        int allClampCount = _manager.DataModel.AllClamps.Count;
        DiggingGameManager.LogError("总管卡数量：" + allClampCount);
        int maxIndex = allClampCount - 1;
        // 计算是否需要偏移
        int startIndex;
        // Window choice with 10 stages (maxIndex 9): a finishIndex of 0 to 2 starts at 0. A
        // finishIndex above 9-5+1=5 starts at 5, so the last five show. A finishIndex of 3 to 5
        // starts two before it, so 4 shows stages 2 to 6.
        if (finishIndex <= 2)
        {
            startIndex = 0;
        }
        else if (finishIndex > maxIndex - ShowRewardCount + 1)
        {
            // Math.Max keeps the start at 0 when there are fewer than five stages; with 3 stages
            // it gives max(0, -2) = 0.
            startIndex = Math.Max(0, maxIndex - ShowRewardCount + 1);
        }
        else
        {
            startIndex = finishIndex - 2;
            if (startIndex > allClampCount - ShowRewardCount)
            {
                startIndex = allClampCount - ShowRewardCount > 0 ? allClampCount - ShowRewardCount : 0;
            }
        }

        float barFill = 0;
        for (int i = 0; i < ShowRewardCount; i++)
        {
            int index = startIndex + i;
            // With fewer than five stages the loop stops early, and the unused slots are left as
            // they were.
            if (index > maxIndex)
            {
                break;
            }
            int clampId = _manager.DataModel.AllClamps[index];
            var diggingStageReward = GContext.container.Resolve<Tables>().TbDiggingStageReward.Get(clampId);
            if (diggingStageReward != null)
            {
                // Without a configured icon the slot shows the drop's item data; with one, it
                // shows that icon for the drop id.
                if (diggingStageReward.Icon == null || string.IsNullOrEmpty(diggingStageReward.Icon))
                {
                    ItemData itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(diggingStageReward.DropID);
                    _clampRewards[i].SetRewardPopupData(itemData, true);
                }
                else
                {
                    _clampRewards[i].SetDropIcon(diggingStageReward.Icon, diggingStageReward.DropID);
                }
                // Stages before finishIndex are marked received, and each one adds one to barFill.
                _clampRewards[i].SetReceived(index < finishIndex);
                if (index < finishIndex)
                {
                    barFill ++;
                }

            }
            else
            {
                DiggingGameManager.LogError("沙滩寻宝 管卡奖励配置错误");
            }
        }
        
        // Example: start 2 and finishIndex 4 mark stages 2 and 3, so the fill is 2/5 = 0.4; five
        // finished slots fill the bar completely.
        _bar.fillAmount = barFill / 5;
    }

    private void ShowTime()
    {
        // The timer is created only once. With no positive activity id the time text is cleared
        // and no timer starts.
        if (_timer == null)
        {
            int activityId = _manager.GetActivityId();
            if (activityId <= 0)
            {
                _time.text = String.Empty;
                return;
            }
            var endTime =  GContext.container.Resolve<FishingEventData>().GetEventEndTime(activityId);
            var timeSpan = endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
            // The timer runs for the seconds left until the event ends, and its update callback
            // recomputes the remaining span from the current UTC time to show days, hours, minutes
            // and seconds.
            var seconds = timeSpan.TotalSeconds;
            _timer = this.AttachTimer((float)seconds, OnTimeEnd, elapsed =>
            {
                timeSpan = endTime - DateTimeExtensions.UtcNowOffset(ZZTimeHelper.UtcNow());
                _time.text = LocalizationMgr.GetFormatTextValue("UI_COMMON_end", 
                    ConvertTools.ConvertTime2(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds));
            });
        }
    }

    private void OnTimeEnd()
    {
        // Same teardown as OnCloseBtn but without its click and state checks, so the panel closes
        // whenever the event time runs out.
        DiggingGameManager manager = GContext.container.Resolve<DiggingGameManager>();
        manager.GameState = SandDigGameState.Normal;
        manager.BroadLogic?.ClearEvent();
        ClearEvent();
        UIManager.Instance.DestroyUI(UITypes.EventSandDigPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct"));
    }
}
