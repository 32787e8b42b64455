using asap.core;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The can event's act: holds the event's tables, model and message bus for the panel and its
/// views, shows the can panel while it runs and the stashed rewards when it ends.
/// </summary>
public class EventCanAct : AGameAct
{
    public static string ActAddressable = "EventCanAct";

    public static EventCanTableContext TableContext { get; set; }
    public static EventCanModel Model { get; set; }
    public static EventCanSystem CanSystem { get; private set; }
    public static EventBreakEntranceData EntranceData { get; set; }
    /// <summary>The basket animation timings, from the act prefab.</summary>
    public static EventCanParamsCtrl ParamsCtrl { get; private set; }
    public static IEventAggregator EventAggregator = new EventAggregator();

    [SerializeField] private EventCanParamsCtrl paramsCtrl;

    private IRewardStashService _rewardStashService;

    /// <summary>TableContext and Model must be set (FishingEventData does) before the act starts.</summary>
    public override async Task<bool> StartAsync()
    {
        ParamsCtrl = paramsCtrl != null ? paramsCtrl : ScriptableObject.CreateInstance<EventCanParamsCtrl>();
        CanSystem = new EventCanSystem(Model);
        _rewardStashService = GContext.container.Resolve<IRewardStashService>();
        _rewardStashService.Reset();
        if (!string.IsNullOrEmpty(TableContext.MainPanelUrl))
            UITypes.EventCanPanel.SetType(TableContext.MainPanelUrl);
        if (!string.IsNullOrEmpty(TableContext.InfoPanelUrl))
            UITypes.EventCanInfoPannel.SetType(TableContext.InfoPanelUrl);
        await GameCore.UIManager.Instance.ShowUILoad(UITypes.EventCanPanel);
        return await base.StartAsync();
    }

    protected override void OnDestroy()
    {
        GameCore.UIManager.Instance.DestroyUI(UITypes.EventCanPanel);
        _rewardStashService?.Show();
    }
}
