/*
 * Runs the shooting range scene. On start it marks the event opened, loads the main panel,
 * subscribes to panel and popup events, and shows the current stage. A counter gates input:
 * BlockClick raises it, UnblockClick lowers it, and Update only acts on a press when it is zero.
 * Each shot raycasts a target, draws a weighted reward, spends ammo, grants the drop, logs
 * analytics, advances the stage on the grand prize, uploads, then animates. After a grand prize,
 * the popup's close event drives OnRewardPanelClose and SwitchStageWithDelay, which show the next
 * stage and release the block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using game;
using GameCore;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShootingRangeAct : AGameAct
{
    /// <summary>
    /// Static, so panels such as ShootingRangeBlocker publish to it without a reference to the act;
    /// subscriptions end through _disposables.
    /// </summary>
    public static IEventAggregator EventAggregator = new EventAggregator();

    private readonly CompositeDisposable _disposables = new CompositeDisposable();
    private EventShootingRangeData _data;

    /// <summary>
    /// Published when a blocking panel is destroyed; releases one block level.
    /// </summary>
    public class EventPanelClose
    {
    }

    /// <summary>
    /// Published when a blocking panel wakes; adds one block level.
    /// </summary>
    public class EventPanelOpen
    {
    }

    /// <summary>
    /// Published when the reward popup closes; Rewards and RewardPositionList are read in pairs by
    /// index.
    /// </summary>
    public class EventRewardPanelClose
    {
        public bool IsFinalStage;
        public ItemData[] Rewards;
        public Vector2[] RewardPositionList;
    }

    public class EventAmmoBought
    {
    }

    /// <summary>
    /// Ammo spent per shot; a shot is refused when AmmoCount is below it.
    /// </summary>
    public const int AmmoCost = 1;

    [Tooltip("允许面板操作的延迟，从点击开始")] [SerializeField]
    private float galvatecUnblockDelay = 2.1f;

    [Tooltip("奖励出现时，相对于靶子的，奖励位置偏移")] [SerializeField]
    private Vector2 galvatecRewardPositionOffset = new Vector2(0f, 0f);

    private WinterShootingRangePanel _mainPanel;
    /// <summary>
    /// Zero means clicks are accepted; each BlockClick needs a matching UnblockClick.
    /// </summary>
    private int _clickableCounter;

    /// <summary>
    /// Stage objects indexed by the wrapped stage index, so the list needs at least as many entries
    /// as the configured StageList.
    /// </summary>
    [SerializeField] private List<ShootingRound> stageList;

    [Tooltip("开镜动画出现延迟")] [SerializeField]
    private float galvatecAimDelay;

    [Tooltip("靶子碎裂延迟")] [SerializeField]
    private float galvatecTargetBreakDelay;

    [Tooltip("过关面板出现延迟")] [SerializeField]
    private float galvatecRewardPanelPopupDelay;

    [Tooltip("切换关卡延迟")] [SerializeField]
    private float galvatecSwitchStageDelay;

    [Tooltip("奖励出现并飞入延迟")] [SerializeField]
    private float galvatecRewardFlyDelay;

    [Tooltip("雪人出现延迟")] [SerializeField]
    private float galvatecSnowManPopupDelay;


    public override async Task<bool> StartAsync()
    {
        // Reset, then block, so no click is handled while the panel and stage load; the
        // UnblockClick after LoadStage brings the counter back to zero.
        _clickableCounter = 0;
        BlockClick();
        _data = GContext.container.Resolve<EventShootingRangeData>();
        _data.HasBeenOpened = true;


        _mainPanel = (await UIManager.Instance.ShowUILoad(UITypes.EventWinterShootingPanel))
            .GetComponent<WinterShootingRangePanel>();
        // Empties the reward stash on entry; OnDestroy shows what was stashed during the visit.
        GContext.container.Resolve<IRewardStashService>().Reset();

        EventAggregator.GetEvent<EventPanelClose>()
            .Subscribe(_ =>
            {
                UnblockClick();
                return;
            })
            .AddTo(_disposables);
        EventAggregator.GetEvent<EventPanelOpen>()
            .Subscribe(_ =>
            {
                BlockClick();
                return;
            })
            .AddTo(_disposables);
        EventAggregator.GetEvent<EventRewardPanelClose>()
            .Subscribe(OnRewardPanelClose)
            .AddTo(_disposables);

        GContext.OnEvent<TemporaryStashPanel.EventStashPanelClose>()
            .Subscribe(_ =>
            {
                UnblockClick();
                return;
            })
            .AddTo(_disposables);
        GContext.OnEvent<TemporaryStashPanel.EventStashPanelOpen>()
            .Subscribe(_ =>
            {
                BlockClick();
                return;
            })
            .AddTo(_disposables);

        ClearStages();
        GContext.Publish(new EndTransition());
        LoadStage();
        UnblockClick();

        // Tied to this object rather than to _disposables, so it ends with the GameObject.
        GContext.OnEvent<EventShootingRangeDebug>()
            .Subscribe(DebugShootingRange)
            .AddTo(this);

        return await base.StartAsync();
    }

    private void Update()
    {
        // Only a new press with no pending block starts a shot.
        if (_clickableCounter == 0 && Input.GetMouseButtonDown(0))
        {
            // More than five seconds past the event end, the panel is closed; the click is still
            // handled below.
            if (_data.RemainingTime.TotalSeconds <= -5)
            {
                _mainPanel.OnClickClose();
            }

            // Blocks first, so further presses during the shot and its animations are ignored.
            BlockClick();

            var target = SelectTarget()?.GetComponent<ShootingTarget>();
            // Misses and targets already hit release the block and do nothing else.
            if (target == null || _data.IsTargetHit(target.targetIdx))
            {
                UnblockClick();
                return;
            }

            ShootWithoutDisplay(target.targetIdx, out var rewardIdx, out var rewards);
            // -1 means there was no ammo or nothing was left to draw.
            if (rewardIdx == -1)
            {
                UnblockClick();
                return;
            }

            // 常规事件打点
            var reward = rewards.Where(reward => reward.id == 1001).Sum(reward => (int)reward.count);
            using (var d = GEvent.GameEvent("event_shooting", false))
            {
                // Logged after the flags are set, so target includes this hit. Stage and drop are
                // read before any switch. Round 1, stage 3 and 4 hits give combine_id 10304.
                d.AddContent("round", _data.RoundCount + 1)
                    .AddContent("stage", _data.CurrentStageIdx + 1)
                    .AddContent("target", _data.GetHitTargetCount())
                    .AddContent("is_over", rewardIdx == 0 ? 1 : 0)
                    .AddContent("drop_list", _data.CurrentStage.DropId[rewardIdx])
                    .AddContent("reward_hook", reward)
                    .AddContent("combine_id",
                        (_data.RoundCount + 1) * 10000 + (_data.CurrentStageIdx + 1) * 100 + _data.GetHitTargetCount());
            }

            // Read before switching, because SwitchToNextStage moves CurrentStageIdx to the next
            // stage.
            var isFinalStage = _data.IsFinalStage;
            // Reward index 0 is the grand prize and ends the stage.
            if (rewardIdx == 0)
            {
                _data.SwitchToNextStage();
            }

            // One upload covers the flag and stage changes made above.
            _data.UploadData();
            Display(target, rewardIdx == 0, isFinalStage, rewards);
        }
    }

    private void ClearStages()
    {
        Debug.Log("Load Stage start.");
        foreach (var stage in stageList)
        {
            stage.Hide();
        }
    }

    private async Task LoadStageAsync()
    {
        await stageList[_data.CurrentStageIdx].ShowAsync();
    }

    private void LoadStage()
    {
        // Shows the stage for the wrapped index; on the grand prize path that index has already
        // advanced.
        stageList[_data.CurrentStageIdx].Show();
    }

    private GameObject SelectTarget()
    {
        // Only a ray hit on a collider tagged ShootingTarget counts; anything else returns null.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
        {
            if (hit.collider.CompareTag("ShootingTarget"))
            {
                return hit.collider.gameObject;
            }
            else
            {
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    private void ShootWithoutDisplay(int targetIdx, out int rewardIdx, out List<ItemData> rewards)
    {
        rewardIdx = -1;
        rewards = null;
        // Out of ammo, the supply panel opens instead of a shot.
        if (_data.AmmoCount < AmmoCost)
        {
            Debug.Log("Not enough ammo.");
            _mainPanel.OnClickSupply();
            return;
        }

        // 抽取奖励
        var isAllAvailable = _data.CurrentStage.Weight.Select((w, i) => _data.IsRewardCollected(i) ? 0 : w).ToList();
        isAllAvailable[0] = _data.IsGrandPrizeAllowed ? isAllAvailable[0] : 0;
        rewardIdx = _data.PickRandomIndex(isAllAvailable);
        // Ammo is spent only after a successful draw.
        if (rewardIdx == -1)
        {
            return;
        }

        // 减少资源
        _data.AddAmmo(-AmmoCost);

        // 发放奖励
        rewards = GContext.container.Resolve<PlayerItemData>().AddItemByDrop(_data.CurrentStage.DropId[rewardIdx],
            false, RewardType.Normal);

        // 将临时奖励放至奖励堆叠池
        foreach (var reward in rewards.Where(reward => reward.id != _data.CycleItem.ItemId))
        {
            // Every granted item other than the cycle's ammo item goes to the reward stash.
            GContext.Publish(new RewardStashService.EventStashItem { Item = reward });
        }

        // 设定奖励和靶子状态
        _data.SetRewardCollected(rewardIdx);
        _data.SetTargetHit(targetIdx);
    }

    /// <summary>
    /// A grand prize hands unblocking to the popup-close and stage-switch chain. A normal hit
    /// unblocks after galvatecUnblockDelay.
    /// </summary>
    private void Display(ShootingTarget target, bool needSwitchStage, bool isFinalStage, List<ItemData> rewards)
    {
        if (needSwitchStage && rewards is null)
        {
            Debug.LogWarning("Empty grand prize.");
            return;
        }

        _mainPanel.UpdateAmmoCount(AmmoCost);
        // The target's world position, mapped into the main panel's local UI space, anchors the
        // crosshair, snowman and reward fly.
        var uiPos = ConvertTools.WorldToUiLocalPosition(target.transform.position,
            _mainPanel.GetComponent<RectTransform>());

        _mainPanel.ShowCrosshairAfterDelay(uiPos, galvatecAimDelay);
        target.PlayBreakAnimationWithDelay(galvatecTargetBreakDelay);

        if (needSwitchStage)
        {
            _mainPanel.ShowSnowmanAfterDelay(uiPos + galvatecRewardPositionOffset, galvatecSnowManPopupDelay);
            // Not awaited; Display returns while the popup opens after its delay.
            ShowRewardPopupWithDelay(rewards, isFinalStage, galvatecRewardPanelPopupDelay);
        }
        else
        {
            // Clicks reopen after galvatecUnblockDelay, independent of the animations.
            Task.Delay(TimeSpan.FromSeconds(galvatecUnblockDelay))
                .ContinueWith(_ =>
                {
                    UnblockClick();
                    return;
                });
            // Only the first granted item is animated.
            _mainPanel.PlayRewardFlyWithDelay(rewards[0], uiPos + galvatecRewardPositionOffset, galvatecRewardFlyDelay);
        }
    }

    private async Task ShowRewardPopupWithDelay(List<ItemData> rewards, bool doesShowFinal, float delay)
    {
        await Task.Delay(TimeSpan.FromSeconds(delay));
        (await UIManager.Instance.ShowUI(UITypes.ShootingRangeFinalRewardPopup))
            .GetComponent<ShootingRangeFinalRewardPopupPanel>().Init(rewards, doesShowFinal);
        return;
    }

    private void OnRewardPanelClose(EventRewardPanelClose e)
    {
        BlockClick();
        // On the round's last stage, the main panel closes instead of switching stages.
        if (e.IsFinalStage)
        {
            _mainPanel.OnClickClose();
        }
        else
        {
            _mainPanel.MoveSnowmanAfterDelayAndUpdateTarget(0f);
            // Each reward flies from its paired position, so RewardPositionList must be at least
            // as long as Rewards.
            for (var i = 0; i < e.Rewards.Length; ++i)
            {
                _mainPanel.PlayRewardFlyWithDelay(e.Rewards[i], e.RewardPositionList[i], 0f);
            }

            // Not awaited; the block from above is held until the switch finishes.
            SwitchStageWithDelay(galvatecSwitchStageDelay);
        }
    }

    private async Task SwitchStageWithDelay(float delay)
    {
        await Task.Delay(TimeSpan.FromSeconds(delay));
        // The stage was already advanced in Update, so only visuals change here.
        ClearStages();

        var panel = await UIManager.Instance.ShowUI(UITypes.ShootingRangeTransitionPanel);

        // Holds for 0.8 seconds under the transition panel before refreshing ammo and rewards.
        await Task.Delay(TimeSpan.FromSeconds(.8f));
        _mainPanel.UpdateAmmoCount();
        _mainPanel.SetRewards();

        panel.GetComponent<CloudTransitionPanel>().EndTransition(new EndTransition());
        LoadStage();
        // Balances the BlockClick in OnRewardPanelClose.
        UnblockClick();
    }

    private void LogRewardState()
    {
        Debug.Log("Checking reward status.");
        for (var i = 0; i < _data.CurrentStage.DropId.Count; ++i)
        {
            Debug.Log("    Reward " + i + ": " + _data.IsRewardCollected(i));
        }
    }

    private void BlockClick()
    {
        ++_clickableCounter;
    }

    private void UnblockClick()
    {
        --_clickableCounter;
    }

    protected override void OnDestroy()
    {
        // Refreshes the entrance red point as the act closes; HasBeenOpened was set on start.
        RedPointManager.Instance.SetRedPointState("EventShooting.Enter", _data.DoNeedEntranceRedPoint);
        _disposables?.Dispose();
        Debug.Log("Exit ShootingRangeAct.");

        // Reveals the rewards stashed during the visit.
        GContext.container.Resolve<IRewardStashService>().Show();
    }

    private void DebugShootingRange(EventShootingRangeDebug e)
    {
        // Sets the raw counter, so a StageIdx past the stage count lands in a later round.
        _data.SwitchToStage(e.StageIdx);
        ClearStages();
        _ = LoadStageAsync();
    }
}

/// <summary>
/// Message that jumps the open range to a raw stage index.
/// </summary>
public class EventShootingRangeDebug
{
    public int StageIdx;
}
