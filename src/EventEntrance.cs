/*
 * Drives the break entrance button. On wake it hides itself unless entrance data exists and is
 * still active; otherwise it sets the icon, starts a one-second countdown and sets the red point.
 * A click preloads the break panel and act before requesting the transition. EventBreakAct must
 * already hold the entrance data, DrillModel and ChainPackData when the button wakes.
 */
using asap.core;
using cfg;
using GameCore;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventBreakEntranceButton : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private TMP_Text textTimer;
    [SerializeField]
    private Button button;

    private ILoadResourceService _loadResourceService;
    private EventBreakEntranceData _btnData;

    private const string EntranceRedPointKey = "eventbreak.enter";

    private void Awake()
    {
        _btnData = EventBreakAct.EntranceButtonData;
        if (_btnData == null || !_btnData.IsActive)
        {
            gameObject.SetActive(false);
            return;
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, _btnData.BtnIconUrl);
        UpdateTimer();
        // AddTo ties the subscription to this object, so the ticks stop once the button destroys
        // itself on expiry.
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(UpdateTimer).AddTo(this);
        // The dot shows when tickets reach the threshold (threshold 3 with 3 tickets already
        // counts) or when the chain pack wants attention.
        RedPointManager.Instance.SetRedPointState(EntranceRedPointKey, EventBreakAct.DrillModel.TicketCount >= _btnData.RedPointTicketThreshold || EventBreakAct.ChainPackData.DoNeedPackRedPoint);
    }

    private void Start()
    {
        button.onClick.AddListener(EnterDrillActAsync);
        _loadResourceService = GContext.container.Resolve<ILoadResourceService>();
    }

    private async void EnterDrillActAsync()
    {
        try
        {
            // Both the panel and the act have to load. On failure, the cloud panel is shown with a
            // button that publishes a transition to the act.
            if (await _loadResourceService.Loads(new() { UITypes.EventBreakPanel.Path, EventBreakAct.ActAddressable }))
            {
                GContext.Publish(new game.UnloadActToNextAct("FishingAct", null, 0.5f
                    ) { actId = EventBreakAct.ActAddressable, TransitionPanel = UITypes.CloudTransitionPanel });
                
            }
            else
            {
                var panel = (await GameCore.UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel)).GetComponent<CloudTransitionPanel>();
                panel.SetBtn(true, () =>
                {
                    GContext.Publish(new game.UnloadActToNextAct(EventBreakAct.ActAddressable, null, 0.5f));
                });
            }
        }
        catch (Exception e)
        {
            Debug.Log($"<color=#22a6f2>[EventBreak] EnterActError: {e.Message}\n{e.StackTrace}</color>");
            // Rethrown after logging, so the failure still surfaces from this async void handler.
            throw;
        }
    }


    private void UpdateTimer(long a = 0)
    {
        textTimer.text = ConvertTools.ConvertTime2(_btnData.RemainingTime);
        if (!_btnData.IsActive)
        {
            Destroy(gameObject);
        }
    }
}

public class EventBreakEntranceData
{
    public string BtnIconUrl { get; set; }
    public DateTime ExpireTime { get; set; }
    public TimeSpan RemainingTime => ExpireTime - ZZTimeHelper.UtcNow();
    public bool IsActive => RemainingTime.TotalSeconds > 0;
    public int RedPointTicketThreshold { get; set; }
}
