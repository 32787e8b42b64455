/*
 * Shows one battle pass task as a row: its reward icons, description, progress bar and a go or
 * claim button, chosen from the saved progress for that task. SetData must run first, because it
 * finds the child objects, reads the task's config row and then draws the row. Progress comes from
 * the daily or weekly dictionary of BattlePassDataProvider, where -1 marks a claimed reward.
 * Claiming pays the drop, logs an analytics event, marks the task done and redraws. The go button
 * sends the player to the screen that advances the task type. Rows sort by State and then TaskID
 * through CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BPTaskSlot : MonoBehaviour, IComparable<BPTaskSlot>
{
    private Button btn_go;
    private Button btn_finish;
    private GameObject go_doneBtn;
    private GameObject go_normalBg;
    private GameObject go_finishBg;
    private GameObject go_doneBg;
    private TMP_Text txt_expGet;
    private TMP_Text txt_progress;
    private TMP_Text text_task;
    private Image bar;

    private RewardItemNew _tokenReward;
    private RewardItemNew _itemReward;

    /// <summary>
    /// Picks which progress dictionary RefreshView reads and which list SetTaskDone writes to.
    /// </summary>
    private bool _isDailyTask;
    // 任务id
    public int TaskID;
    // 需完成目标数量
    private int requiredCount;
    // 任务类型
    private string type;
    // 当前任务状态
    public int State = 0;

    /// <summary>
    /// Drop items for the task; index 0 feeds the exp token icon and index 1 feeds the item reward
    /// icon.
    /// </summary>
    List<ItemData> itemDatas = new List<ItemData>();

    /// <summary>
    /// Finds the child controls by fixed paths under this object and hooks the two buttons. SetData
    /// calls it before any field is used.
    /// </summary>
    private void Init()
    {
        btn_go = transform.Find("finish_notice/btn_go/btn_green_c").GetComponent<Button>();
        btn_finish = transform.Find("finish_notice/btn_finish/btn_green_c").GetComponent<Button>();
        go_doneBtn = transform.Find("finish_notice/done").gameObject;
        go_normalBg = transform.Find("finish_notice/bg").gameObject;
        go_finishBg = transform.Find("finish_notice/bg_finish").gameObject;
        go_doneBg = transform.Find("finish_notice/bg_done").gameObject;
        txt_progress = transform.Find("finish_notice/btn_go/text_progress").GetComponent<TMP_Text>();
        text_task = transform.Find("finish_notice/text_task").GetComponent<TMP_Text>();
        bar = transform.Find("finish_notice/bg_bar/bar").GetComponent<Image>();
        _tokenReward = transform.Find("finish_notice/icon_exp").GetComponent<RewardItemNew>();
        _itemReward = transform.Find("reward").GetComponent<RewardItemNew>();
        

        btn_finish.onClick.AddListener(OnClickFinish);
        btn_go.onClick.AddListener(OnClickGo);

        gameObject.SetActive(true);
    }

    public void Start()
    {

    }

    public void SetData(int taskID, bool isDailyTask)
    {
        Init();

        TaskID = taskID;
        BattlePassTask data = GContext.container.Resolve<Tables>().TbBattlePassTask.Get(taskID);
        
        // The drop must give at least two entries, since indexes 0 and 1 are read without a check.
        itemDatas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(data.Reward);
        _tokenReward.SetData(itemDatas[0], true);
        _itemReward.SetData(itemDatas[1], true, true);
        
        _isDailyTask = isDailyTask;
        // The first config parameter is the target count, for example "5", which also fills the
        // description format.
        requiredCount = int.Parse(data.Param[0]);
        text_task.text = LocalizationMgr.GetFormatTextValue(data.Desc_l10n_key, requiredCount);
        
        type = data.Type.ToString();
        RefreshView();
    }

    public async Task ShowReward()
    {
        await _itemReward.PlayClose();
        OnGetReward();
        await _itemReward.ParticleAttractor(false);
    }

    private void RefreshView()
    {
        // A task missing from the dictionary leaves progress at 0, so it shows as not started.
        var battleTask = GContext.container.Resolve<BattlePassDataProvider>().Data.BattleTask;
        (_isDailyTask ? battleTask.dic_dailyTasks : battleTask.dic_weeklyTasks)
            .TryGetValue(TaskID, out var progress);

        // Example: with a target of 5, progress -1 gives State 2 (claimed), 3 gives State 1 with a
        // bar of 0.6, and 7 gives State 0 (claimable).
        var isReceived = progress == -1;
        var isNotFinish = progress < requiredCount && !isReceived;
        var isFinish = progress >= requiredCount;
        State = isFinish ? 0 : isNotFinish ? 1 : 2;

        // Each flag turns on its own button and background, so only one set is visible for a given
        // progress.
        btn_go.transform.parent.gameObject.SetActive(isNotFinish);
        btn_finish.transform.parent.gameObject.SetActive(isFinish);
        go_doneBtn.SetActive(isReceived);
        go_normalBg.SetActive(isNotFinish);
        go_finishBg.SetActive(isFinish);
        go_doneBg.SetActive(isReceived);

        if (isReceived)
        {
            _itemReward.SetReceived(true);
            // A claimed task no longer holds real progress (-1), so the text shows the target as
            // full.
            txt_progress.text = $"{requiredCount.ToString()}/{requiredCount.ToString()}";
            bar.fillAmount = 1;
        }
        else if (isNotFinish)
        {
            _itemReward.SetReceived(false);
            txt_progress.text = $"{progress.ToString()}/{requiredCount.ToString()}";
            // The float cast keeps the division from truncating: 3/5 gives 0.6 and not 0.
            bar.fillAmount = (float)progress / requiredCount;
        }
        else if (isFinish)
        {
            _itemReward.SetReceived(false);
            txt_progress.text = $"{requiredCount.ToString()}/{requiredCount.ToString()}";
            bar.fillAmount = 1;
        }
    }

    private void OnGetReward()
    {
        RefreshView();
    }
    
    /// <summary>
    /// Pays the reward before marking the task done, so the logged item ids and counts are the ones
    /// just added.
    /// </summary>
    private async void OnClickFinish()
    {
        BattlePassTask task = GContext.container.Resolve<Tables>().TbBattlePassTask.Get(TaskID);
        PlayerItemData playerItemData = GContext.container.Resolve<PlayerItemData>();
        var bpLevel = GContext.container.Resolve<BattlePassDataProvider>().GetBPCurLevel;
        itemDatas = playerItemData.AddItemByDrop(task.Reward);

        using (var gEvent = GEvent.GameEvent("bp_task_reward"))
        {
            gEvent.AddContent("bp_level", bpLevel)
                .AddContent("task_type", task.Type.ToString())
                .AddContent("task_id", task.TaskID)
                .AddContent("item_id", itemDatas[1].id)
                .AddContent("item_num", itemDatas[1].count)
                .AddContent("exp", itemDatas[0].count);
            // Items whose id matches either of the two fixed ids also log their count under their
            // own field.
            if (itemDatas != null && itemDatas.Count > 0)
            {
                for (int i = 0; i < itemDatas.Count; i++)
                {
                    if (itemDatas[i].id == 1001)
                    {
                        gEvent.AddContent("reward_hook", itemDatas[i].count);
                    }
                    if (itemDatas[i].id == 1002)
                    {
                        gEvent.AddContent("reward_cash", itemDatas[i].count);
                    }
                }
            }
        }

        // Marks the task done in the provider before the redraw, so RefreshView sees the claimed
        // value and shows the done state.
        GContext.container.Resolve<BattlePassDataProvider>().SetTaskDone(TaskID, _isDailyTask);
        
        RefreshView();
        _itemReward.ParticleAttractor(false);
        // Waits for the token fly-out before publishing, so the exp and display updates come after
        // the animation.
        await _tokenReward.ParticleAttractor(false);
        
        GContext.Publish(new ShowData());
        GContext.Publish(new BpGetExp());
    }
    
    /// <summary>
    /// Waits one frame before switching screens. Cases that return leave the battle pass panel
    /// open, and cases that break close it at the end.
    /// </summary>
    private async void OnClickGo()
    {
        await Awaiters.NextFrame;
        var type = GContext.container.Resolve<Tables>().TbBattlePassTask.Get(TaskID).Type;
        
        switch (type)
        {
            case ConditionType.ConstructionCount:
                OpenConstruction();
                return;
            case ConditionType.ConsumeEnergy:
            case ConditionType.OpenFishBoxCount:
            case ConditionType.Complete1v1Count:
                GContext.Publish(new RestartShowHomeUIEvent());
                break;
            case ConditionType.LoginDays:
                return;
            case ConditionType.ConusumeTicketCount:
                await UIManager.Instance.ShowUI(UITypes.FishingTurntablePanel);
                break;
            case ConditionType.ConsumePokerChipCount:
                EnterCasionSmallGame();
                return;
            case ConditionType.CollectFishCardCount:
            case ConditionType.ConsumeDiamondCount:
                await UIManager.Instance.ShowUI(UITypes.FishingShopPanel);
                GContext.Publish(new LackOfResourceConfirmEvent()
                {
                    state = 0
                });
                break;
            case ConditionType.CompleteChallengeCount:
                var challengeCenter = GContext.container.Resolve<FishingChallengeCenter>();

                // The challenge is blocked when it is closed, or when today's attempts are used up
                // and ChallengeState is 0.
                var curTimes = challengeCenter.number;
                var allTimes = challengeCenter.challengeMatchConfig.DailyTimes;
                var challengeState = challengeCenter.ChallengeState();
                
                if (!challengeCenter.IsOpen || (curTimes >= allTimes && challengeState == 0))
                {
                    var date = ZZTimeHelper.UtcNow().UtcNowOffset();
                    // Time left until the next midnight of the offset clock; at 22:30 this is
                    // 1h30m, shown in the toast.
                    var time = date.AddDays(1).Date - date;
                    ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_24", ConvertTools.ConvertTime2(time)));
                    return;
                }
                // 跳转活动一律刷新首页UI
                GContext.Publish(new RestartShowHomeUIEvent()); 

                if (challengeState == 0)
                {
                    await UIManager.Instance.ShowUI(UITypes.EventChallangeFacePopupPanel);
                }

                else
                {
                    // A challenge already under way is resumed directly, and the battle pass panel
                    // stays open.
                    challengeCenter.InChallenge();
                    return;
                }
                break;
            case ConditionType.UpgradeRodTimes:
                await UIManager.Instance.ShowUI(UITypes.FishingRodPanel);
                break;
            default:
                GContext.Publish(new RestartShowHomeUIEvent());
                break;
        }
        
        CloseBPPanel();
    }

    private void EnterCasionSmallGame()
    {
    }

    private void CloseBPPanel()
    {
        UIManager.Instance.DestroyUI(UITypes.BattlePassPanel);
    }

    /// <summary>
    /// If the camp prefabs load, it switches to the build act with a haptic pulse. If not, it shows
    /// the cloud transition panel, and that panel's button does the switch.
    /// </summary>
    private async void OpenConstruction()
    {
        var data = GContext.container.Resolve<CampData>();
        var loadByScenesService = GContext.container.Resolve<ILoadResourceService>();

        if (await loadByScenesService.Loads(data.AllPrefabs))
        {
            GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
            GContext.Publish(new UnloadActToNextAct("BuildAct"));
        }
        else
        {
            var go = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            var script = go.GetComponent<CloudTransitionPanel>();
            script.SetBtn(true, ()=>
            {
                GContext.Publish(new UnloadActToNextAct("BuildAct"));
            });
        }
    }

    // 实现IComparable接口的CompareTo方法
    public int CompareTo(BPTaskSlot slot)
    {
        // 比较主要条件：State值
        int comparison = State.CompareTo(slot.State);

        // 如果State值相同，再比较次要条件：TaskID
        if (comparison == 0)
        {
            comparison = TaskID.CompareTo(slot.TaskID);
        }

        return comparison;
    }
}
