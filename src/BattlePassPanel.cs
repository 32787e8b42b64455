/*
 * Shows battle pass progress: a countdown to the event end, the current level, and an experience
 * bar, and switches between a reward record view and a task view. Start resolves the data provider
 * and item data, wires the close button and toggles, and subscribes to resource-add events. It
 * then refreshes, waits one frame, opens the record view and calls the provider's
 * CheckIfGetLastBpRewards. When a resource of type 7 and subtype 3 arrives, a cancellable async
 * animation fills the bar level by level toward the provider's values, and a newer event cancels
 * the running one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using DG.Tweening;
using Game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class BattlePassPanel : BasePanel
{
    /// <summary>
    /// Duration in seconds of each bar fill tween; it is also converted to milliseconds for the
    /// matching Task.Delay.
    /// </summary>
    [SerializeField] [Range(0f, 2f)] private float _fillTime;

    /// <summary>
    /// Pause after a full fill before the bar resets for the next level, e.g. fill 0.5 plus wait
    /// 0.3 gives an 800 ms delay.
    /// </summary>
    [SerializeField] [Range(0f, 2f)] private float _levelUpWaitTime;

    /// <summary>
    /// Owned by OnResAnimation, which cancels and disposes the previous source before creating a
    /// new one.
    /// </summary>
    private CancellationTokenSource _tokenSource;
    private BattlePassDataProvider _dataProvider;
    private PlayerItemData _playerItemData;

    [Header("===========")] [SerializeField] private Button btn_close;
    [SerializeField] Toggle tog_battlePass;
    [SerializeField] Toggle tog_task;
    [SerializeField] private GameObject go_taskBtn;
    [SerializeField] private GameObject go_battlePassBtn;
    [SerializeField] private BattlePassRecordPanel recordPanel;
    [SerializeField] private BattleTaskPanel taskPanel;
    [SerializeField] private TMP_Text txt_timer;
    [SerializeField] private TMP_Text txt_exp;
    [SerializeField] private TMP_Text txt_level;
    [SerializeField] private Image img_expBar;
    [SerializeField] private Animation anim_levelCoin;
    [SerializeField] private RewardItemNew _tokenItem;

    protected override async void Start()
    {
        base.Start();
        _dataProvider = GContext.container.Resolve<BattlePassDataProvider>();
        _playerItemData = GContext.container.Resolve<PlayerItemData>();

        btn_close.OnClickAsObservable().Subscribe(x => Close()).AddTo(disposables);
        // Both listeners ignore the toggle value, so any change, on or off, triggers the switch.
        tog_task.onValueChanged.AddListener(x => SwitchPanel(1));
        tog_battlePass.onValueChanged.AddListener(x => SwitchPanel(0));

        _tokenItem.SetData(new ItemData()
        {
            id = _dataProvider.curPassMain.ExpItem,
            count = 0
        }, true, false, false);
        // The count is 0, so its number label is hidden.
        _tokenItem.transform.Find("text_num").gameObject.SetActive(false);
        GContext.OnEvent<ResAddEvent>().Subscribe(x => OnResAnimation(x)).AddTo(disposables);
        Refresh();
        await Awaiters.NextFrame;
        SwitchPanel(0);
        _dataProvider.CheckIfGetLastBpRewards();
    }

    private void Close()
    {
        GContext.Publish(new RestartShowHomeUIEvent());
        UIManager.Instance.DestroyUI(UITypes.BattlePassPanel);
    }

    /// <summary>
    /// Type 0 opens the record view and 1 opens the task view; any other value changes nothing. The
    /// toggle of the active view is disabled and the other one enabled.
    /// </summary>
    private void SwitchPanel(int type)
    {
        if (type == 0)
        {
            tog_task.enabled = true;
            tog_battlePass.enabled = false;
            go_battlePassBtn.SetActive(true);
            go_taskBtn.SetActive(false);
            recordPanel.Open();
            taskPanel.Close();
        }
        else if (type == 1)
        {
            tog_battlePass.enabled = true;
            tog_task.enabled = false;
            go_battlePassBtn.SetActive(false);
            go_taskBtn.SetActive(true);
            recordPanel.Close();
            taskPanel.Open();
        }
    }

    public void Refresh()
    {
        RefreshTimer();
        RefreshLevelBanner();
    }

    private void RefreshTimer()
    {
        var now = ZZTimeHelper.UtcNow().UtcNowOffset();
        var eventData = GContext.container.Resolve<FishingEventData>();
        // The end time is looked up by the battle pass record ID.
        var eventEnd = eventData.GetEventEndTime(_dataProvider.Data.BattlePassRecord.ID);
        var diff = eventEnd - now;
        SetTimer(diff);
    }

    private void SetTimer(TimeSpan duration)
    {
        txt_timer.text = ConvertTools.ConvertTime2(duration);

        // Ticks 0, 1, 2 and so on arrive one second apart, and TakeWhile ends the stream once a
        // tick exceeds the remaining seconds, which makes completion close the panel. With a
        // negative duration, the first tick already fails, so the panel closes after one second.
        Observable.Interval(TimeSpan.FromSeconds(1)).TakeWhile(seconds => seconds <= duration.TotalSeconds)
            .Subscribe(seconds => { txt_timer.text = ConvertTools.ConvertTime2(duration.Subtract(TimeSpan.FromSeconds(seconds))); },
                () => { Close(); }).AddTo(disposables);
    }

    private async void RefreshLevelBanner()
    {
        var curBPLevel = _dataProvider.GetBPNextLevel;
        var curBPmaxLevel = _dataProvider.BPMaxLevel;

        txt_level.text = curBPLevel.ToString();
        var curExp = _dataProvider.GetBPCurExp();
        var total = _dataProvider.GetTotalExpFromLevelRange(curBPLevel - 1, curBPLevel);
        // At max level, the last level's range is used as the total and 1000 is added to the shown
        // experience.
        if (_dataProvider.GetBPCurLevel == curBPmaxLevel)
        {
            total = _dataProvider.GetTotalExpFromLevelRange(_dataProvider.BPMaxLevel - 1, _dataProvider.BPMaxLevel);
            curExp += 1000;
        }

        txt_exp.text = $"{curExp}/{total}";
        img_expBar.fillAmount = (float)curExp / total;

        // The popup is awaited before the provider records the toast level.
        if (_dataProvider.CheckIfPopBuyVipPanel())
        {
            await UIManager.Instance.ShowUI(UITypes.BattlePassBuyNoticePopupPanel);
            _dataProvider.UpdateVipToastLevel();
        }
    }

    private void OnOpenBuyLevelPanel()
    {
    }

    private void OnResAnimation(ResAddEvent addEvent)
    {
        // A type of 0 is filled in from the item table. If the id is unknown, the type stays 0 and
        // no animation starts.
        if (addEvent.Type == 0 && GContext.container.Resolve<Tables>().TbItem.GetOrDefault(addEvent.id) is {} itemCfg)
        {
            addEvent.Type = itemCfg.Type;
            addEvent.SubType = itemCfg.SubType;
        }

        if (addEvent.Type == 7 && addEvent.SubType == 3)
        {
            // Cancelling makes the older run's Task.Delay throw, so only one animation drives the
            // bar.
            if (_tokenSource != null)
            {
                _tokenSource.Cancel();
                _tokenSource.Dispose();
            }

            _tokenSource = new CancellationTokenSource();
            ResAnimation(_tokenSource.Token);
        }
    }

    private async void ResAnimation(CancellationToken token)
    {
        // The starting level is parsed from the label, so the label must hold a plain integer, as
        // set by RefreshLevelBanner or an earlier run.
        var bpLevel = int.Parse(txt_level.text);
        var newNextLevel = _dataProvider.GetBPNextLevel;
        var maxLevel = _dataProvider.BPMaxLevel;
        try
        {
            // If the shown level is below the provider's next level, the bar fills to full once
            // and jumps straight to that level, e.g. from 3 to 6 in one fill. The next pass then
            // tweens to the current experience and breaks.
            do
            {
                var levelUpExp = _dataProvider.GetTotalExpFromLevelRange(bpLevel - 1, bpLevel);
                var isMax = 0;
                if (_dataProvider.GetBPCurLevel == maxLevel)
                {
                    isMax = 1;
                }

                var bpExp = ((isMax + img_expBar.fillAmount) * levelUpExp) + isMax;
                if (bpLevel < newNextLevel)
                {
                    // The id "BPFill1" lets the cancel handler kill this tween; the coin animation
                    // plays when it completes.
                    img_expBar.DOFillAmount(1, _fillTime).SetId("BPFill1").OnUpdate(() =>
                    {
                        var val = img_expBar.fillAmount * levelUpExp;
                        txt_exp.text = $"{(int)val}/{levelUpExp}";
                    }).OnComplete(() => { anim_levelCoin.Play("bar_battlepass"); });
                    // The delay covers the fill plus the pause, and cancellation during it throws
                    // OperationCanceledException.
                    await Task.Delay((int)((_fillTime + _levelUpWaitTime) * 1000f), token);
                    bpLevel = newNextLevel;
                    txt_level.text = bpLevel.ToString();
                    img_expBar.fillAmount = 0;
                    bpExp = 0;
                    levelUpExp = _dataProvider.GetTotalExpFromLevelRange(bpLevel - 1, bpLevel);
                    txt_exp.text = $"{(int)bpExp}/{levelUpExp}";
                }
                else
                {
                    var nowExp = _dataProvider.Data.BattlePassRecord.Exp;
                    if (_dataProvider.GetBPCurLevel == maxLevel)
                    {
                        levelUpExp =
                            _dataProvider.GetTotalExpFromLevelRange(_dataProvider.BPMaxLevel - 1,
                                _dataProvider.BPMaxLevel);
                        // At max level, the last level's full range is added to the record
                        // experience before the target ratio is taken.
                        nowExp += levelUpExp;
                    }

                    float curRate = 0;
                    // The start ratio is parsed from the "current/total" label, e.g. "40/200"
                    // gives 0.2, so the label must keep that form.
                    var curExp = txt_exp.text.Split('/');
                    var curFillAmount = (float)int.Parse(curExp[0]) / int.Parse(curExp[1]);

                    // Tweens a rate from the start ratio to nowExp / levelUpExp, e.g. 120 / 200
                    // gives 0.6, and copies it to the bar and label on each update.
                    DOTween.To(() => curFillAmount, value => curRate = value, nowExp / (float)levelUpExp, _fillTime)
                        .OnUpdate(() =>
                        {
                            img_expBar.fillAmount = curRate;
                            var val = curRate * levelUpExp;
                            txt_exp.text = $"{(int)val}/{levelUpExp}";
                        });

                    await Task.Delay((int)(_fillTime * 1000f), token);
                    break;
                }
            } while (bpLevel <= newNextLevel && bpLevel <= maxLevel);
        }
        catch (OperationCanceledException)
        {
            // Tweens tagged with these ids are stopped, and the final label writes are skipped;
            // the newer run continues from the bar's current state.
            DOTween.Kill("BPFill1");
            DOTween.Kill("BPFill2");
            return;
        }

        // The final labels are rebuilt from provider data, so they match it regardless of rounding
        // during the tweens.
        txt_exp.text =
            $"{_dataProvider.Data.BattlePassRecord.Exp + (_dataProvider.GetBPCurLevel == maxLevel ? 1000 : 0)}/{_dataProvider.GetTotalExpFromLevelRange(_dataProvider.GetBPNextLevel - 1, _dataProvider.GetBPNextLevel)}";

        txt_level.text = $"{newNextLevel}";

        if (_dataProvider.CheckIfPopBuyVipPanel())
        {
            await UIManager.Instance.ShowUI(UITypes.BattlePassBuyNoticePopupPanel);
            _dataProvider.UpdateVipToastLevel();
        }
    }
}
