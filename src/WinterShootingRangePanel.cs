/*
 * Drives the winter shooting range event panel: ammo count, stage progress, the current stage's
 * rewards, a live event timer, and the animations played when a shot lands. Awake wires the
 * buttons and an ammo-bought subscription, resolves EventShootingRangeData and fills each display
 * from it. The public async helpers take delays so that the crosshair, snowman and reward-fly
 * animations line up with a shot. They work on the rects and templates Awake prepared.
 * _ammoCountDisplay lets the shown ammo differ from the stored count until UpdateAmmoCount resyncs
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using cfg;
using DG.Tweening;
using GameCore;
using game;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using ACT =  ShootingRangeAct;

public class WinterShootingRangePanel : MonoBehaviour
{
    [SerializeField] private Image barStageProgress;
    [SerializeField] private Image iconAmmo;
    [SerializeField] private Image iconPack;
    [SerializeField] private TMPro.TMP_Text textStageProgress;
    [SerializeField] private TMPro.TMP_Text textTimer;
    [SerializeField] private TMPro.TMP_Text textAmmoCount;
    
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnSupply;
    [SerializeField] private Button btnInfo;
    [SerializeField] private Button btnTopPrize;
    [SerializeField] private Button btnAmmoTip;
    
    [SerializeField] private List<RewardItemNew> rewards;
    [SerializeField] private RectTransform scopeRect;
    [SerializeField] private RectTransform stashRect;
    [SerializeField] private RectTransform snowManRect;
    [SerializeField] private RectTransform snowManTargetIcon;

    [SerializeField] private RewardItemNew rewardFlyInstance;
    [SerializeField] private ShootingRangeRewardTip rewardTip;
    [SerializeField] private GameObject ticketTip;
    [SerializeField] private RewardStashButton rewardStashButton;
    private EventShootingRangeData _data;
    /// <summary>
    /// Seconds the stage bar tween takes in UpdateTaskBubble.
    /// </summary>
    private const float ProgressIncGap = 0.8f;
    /// <summary>
    /// Ammo value shown on screen, kept apart from _data.AmmoCount so a shot can subtract from it
    /// before the stored count is refreshed.
    /// </summary>
    private int _ammoCountDisplay;
    private Tables _tables;
    
    [Tooltip("奖励飞入背包后背包响应延迟，从奖励粒子特效出现开始计算，不是从奖励出现、消失动画开始计算")]
    [SerializeField] private float jiandaBagPackResponseDelay = 1.0f;
    [Tooltip("从奖励出现动画开始播放到奖励消失动画开始播放的时间差")]
    [SerializeField] private float jiandaRewardCloseAnimationDelay = 0.8f;
    
    [SerializeField] private float jiandaRewardFlyDuration = 0.5f;
    
    private void Awake()
    {
        btnClose.onClick.AddListener(OnClickClose);
        btnInfo.onClick.AddListener(OnClickInfo);
        btnSupply.onClick.AddListener(OnClickSupply);
        btnTopPrize.onClick.AddListener(() =>
        {
            rewardTip.gameObject.SetActive(true);
        });
        btnAmmoTip.onClick.AddListener(ShowAmmoTip);
        _tables = GContext.container.Resolve<Tables>();
        // A purchase resyncs the shown ammo with the stored count; AddTo ties the subscription's
        // lifetime to this component.
        ACT.EventAggregator.GetEvent<ACT.EventAmmoBought>().Subscribe(_ =>
        {
            UpdateAmmoCount();
        }).AddTo(this);
        this._data = GContext.container.Resolve<EventShootingRangeData>();
        
        // The top prize tip lists the first drop of the last stage in the event's stage list; that
        // stage id keys the stage table.
        rewardTip.Init(GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(
            _tables.TbEventShootingRangeStage[_data.EventShootingRange.StageList[
                _data.EventShootingRange.StageList.Count - 1]].DropId[0]));
        _ammoCountDisplay = _data.AmmoCount;
        
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(gameObject.name);
        InitTaskBubble();
        SetRewards();
        GContext.container.Resolve<IUIService>().SetImageSprite(iconAmmo, GContext.container.Resolve<Tables>().GetItemIconName(_data.CycleItem.ItemId));
        UpdateAmmoCount();
        textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime);
        // Ticks every second while this component lives and clamps a negative remaining time to
        // zero, so the label shows zero rather than a negative span.
        Observable
            .Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
            {
                textTimer.text = ConvertTools.ConvertTime2(_data.RemainingTime.TotalSeconds <= 0
                    ? TimeSpan.Zero
                    : _data.RemainingTime);
            }).AddTo(this);
        
        // The fly template stays hidden; PlayRewardFlyWithDelay clones it, and a clone of an
        // inactive object starts inactive until the reward is set up.
        rewardFlyInstance.gameObject.SetActive(false);
        snowManRect.gameObject.SetActive(false);
        
        GContext.container.Resolve<IUIService>().SetImageSprite(iconPack, _data.PackIcon);
        RedPointManager.Instance.SetRedPointState("EventShooting.Pack",_data.DoNeedPackRedPoint);
    }

    public void OnClickSupply()
    {
        // Opens the chain pack panel until the chain is reported depleted, then the normal pack
        // panel.
        UIManager.Instance.ShowUI(_data.IsChainPackDepleted ? UITypes.ShootingNormalPackPanel : UITypes.ShootingChainPackPanel);
    }
    
    private void OnClickInfo()
    {
        UIManager.Instance.ShowUILoad(UITypes.ShootingRangeInfoPanel);
    }

    public void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventWinterShootingPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f)
        {
            TransitionPanel = UITypes.ShootingRangeTransitionPanel
        });
    }

    private void InitTaskBubble()
    {
        // Fill is the completed share of stages: stage 2 of 5 gives 0.4 and the text 2/5.
        barStageProgress.fillAmount = (float)_data.CurrentStageIdx / _data.EventShootingRange.StageList.Count;
        textStageProgress.text = $"{_data.CurrentStageIdx}/{_data.EventShootingRange.StageList.Count}";
    }

    public void UpdateTaskBubble()
    {
        // Same ratio as InitTaskBubble, but tweened over ProgressIncGap seconds.
        barStageProgress.DOFillAmount((float)_data.CurrentStageIdx / _data.EventShootingRange.StageList.Count, ProgressIncGap);
        textStageProgress.text = $"{_data.CurrentStageIdx}/{_data.EventShootingRange.StageList.Count}";
    }

    public void SetRewards()
    {
        var items =
            GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(_data.CurrentStage.DropId[0]);
        for (var i = 0; i < rewards.Count; i++)
        {
            // Slots beyond the drop's item count are hidden: with 4 slots and 3 items, only slot 3
            // is hidden.
            if (i >= items.Count)
            {
                rewards[i].gameObject.SetActive(false);
            }
            else
            {
                rewards[i].SetData(items[i]);
            }
        }
    }

    public void UpdateAmmoCount(int consumedAmmo = 0)
    {
        // Zero means resync with the stored count; any other value is subtracted from the shown
        // count only. With 10 stored, UpdateAmmoCount(3) shows 7, while the colour still follows
        // the stored value.
        if(consumedAmmo == 0)
            _ammoCountDisplay = _data.AmmoCount;
        else
            _ammoCountDisplay -= consumedAmmo;
        textAmmoCount.text = _ammoCountDisplay.ToString();
        textAmmoCount.color = _data.AmmoCount < 1 ? Color.red : Color.white;
    }

    public Vector2 GetUiHitPosition(GameObject target)
    {
        // Projects the target through the main camera into screen space, then into this panel's
        // local space, so the result is relative to this panel's RectTransform.
        var screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, target.transform.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), screenPos,
            Camera.main, out var uiPos);
        return uiPos;
    }
    
    public async Task ShowCrosshairAfterDelay(Vector3 pos, float delay)
    {
        // Hidden before moving so the crosshair does not flash at the new spot; after the delay it
        // shows for one second and hides again.
        scopeRect.gameObject.SetActive(false);
        scopeRect.position = pos;
        await Task.Delay(TimeSpan.FromSeconds(delay));
        scopeRect.gameObject.SetActive(true);
        await Task.Delay(TimeSpan.FromSeconds(1));
        scopeRect.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 生成一个奖励动画显示道具，并在delay秒后从pos飞到对应的背包进行动画操作，
    /// </summary>
    /// <param name="item"></param>
    /// <param name="pos"></param>
    /// <param name="delay"></param>
    public async Task PlayRewardFlyWithDelay(ItemData item, Vector2 pos, float delay)
    {
        // 生成一个奖励动画用的道具
        var rewardRect = UnityEngine.Object.Instantiate(rewardFlyInstance.gameObject, transform).GetComponent<RectTransform>();
        var rewardRectGo = rewardRect.gameObject;
        var rewardItem = rewardRectGo.GetComponent<RewardItemNew>();
        
        await Task.Delay(TimeSpan.FromSeconds(delay));
        // 显示道具，并播放道具的出现动画
        rewardItem.SetRewardPopupData(item);
        rewardRect.position = pos;
        rewardRectGo.SetActive(true);
        // Items of type 5 fly to the stash after the close animation, and all other items run
        // their particle attractor instead. With default settings and delay d, the open animation
        // starts at d and the close at d+0.8 s. The type 5 fly starts about 0.4 s after that and
        // lasts 0.5 s.
        if (_tables.TbItem[item.id].Type == 5)
        {
            rewardRectGo.GetComponent<Animation>().Play("reward_common_open");
            await Task.Delay(TimeSpan.FromSeconds(jiandaRewardCloseAnimationDelay));

            // 播放道具的消失
            rewardRectGo.GetComponent<Animation>().Play("reward_common_close");
            await Task.Delay(400);

            // 播放粒子特效
            rewardRectGo.GetComponent<CanvasGroup>().alpha = 1;
            await Awaiters.NextFrame;

            // Fire-and-forget, so the two sounds play during the fly tween instead of delaying it.
            _ = PlayFishCardBundleAudio();
            // 道具飞向仓库
            await DOTween.To(() => rewardRect.localPosition, value => rewardRect.localPosition = value, stashRect.localPosition,
                duration: jiandaRewardFlyDuration).AsyncWaitForCompletion();
            // 播放仓库收纳道具的动画
            rewardStashButton.PlayReceiveAnimationWithDelay(0.0f);
        }
        else
        {
            rewardRectGo.GetComponent<Animation>().Play("reward_common_open");
            
            await Task.Delay(TimeSpan.FromSeconds(jiandaRewardCloseAnimationDelay));

            // 播放道具的消失
            rewardRectGo.GetComponent<Animation>().Play("reward_common_close");
            await Task.Delay(83);
            
            Debug.Log($"<color=#f18c0a>reward id: {item.id}</color>");
            
            // 背包动画！
            if (item.id != _data.AmmoId)
            {
                rewardStashButton.PlayReceiveAnimationWithDelay(jiandaBagPackResponseDelay);
            }

            if (item.id == _data.AmmoId)
            {
                _ = UpdateAmmoCountAfterDelay(1.0f);
            }
            await rewardItem.ParticleAttractor();
            
        }

        // Both branches end here, so each clone is destroyed once its animations finish.
        Destroy(rewardRectGo);
    }

    private async Task PlayFishCardBundleAudio()
    {
        GContext.Publish(new Game.EventUISound("audio_ui_shooting_winter_rewardfly", 0.0f));
        await Task.Delay(TimeSpan.FromSeconds(0.250));
        GContext.Publish(new Game.EventUISound("audio_ui_shooting_winter_rewardget", 0.0f));
    }

    private async Task UpdateAmmoCountAfterDelay(float delay)
    {
        await Task.Delay(TimeSpan.FromSeconds(delay));
        UpdateAmmoCount();
    }
    
    public async Task ShowSnowmanAfterDelay(Vector3 pos, float delay)
    {
        snowManRect.position = pos;
        // Scale is reset because MoveSnowmanAfterDelayAndUpdateTarget leaves the snowman at half
        // size. Position and scale are set at once, but the snowman only appears after the delay.
        snowManRect.localScale = Vector3.one;
        await Task.Delay(TimeSpan.FromSeconds(delay));
        snowManRect.gameObject.SetActive(true);
    }
    
    public async Task MoveSnowmanAfterDelayAndUpdateTarget(float delay)
    {
        await Task.Delay(TimeSpan.FromSeconds(delay));
        // The scale tween is not awaited, so the shrink to half size and the move to the target
        // icon run together over the same duration. Afterwards the snowman is hidden and the stage
        // bar advances.
        snowManRect.DOScale(0.5f, jiandaRewardFlyDuration);
        await DOTween.To(() => snowManRect.position, value => snowManRect.position = value, snowManTargetIcon.position,
            duration: jiandaRewardFlyDuration).AsyncWaitForCompletion();
        snowManRect.gameObject.SetActive(false);
        UpdateTaskBubble();
    }

    public void ShowAmmoTip()
    {
        ticketTip.SetActive(true);
    }
}
