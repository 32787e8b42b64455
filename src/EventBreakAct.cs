/*
 * Runs the break mini-game as a game act. Other code fills the static properties with the table
 * context, model, entrance data and chain pack data. StartAsync builds a DrillSystem from the
 * context and model, resets the reward stash, swaps the canvas reference resolution and opens the
 * break panel. OnDestroy undoes this: it restores the resolution, destroys the panel and shows the
 * stashed rewards.
 */
using asap.core;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class EventBreakAct : AGameAct
{
    public static string ActAddressable = "EventBreakAct";

    public static EventBreakTableContext Ctx { get; set; }
    public static DrillModel DrillModel { get; set; }
    public static DrillSystem DrillSystem { get; private set; }
    public static EventBreakEntranceData EntranceButtonData { get; set; }
    public static EventBreakChainPackData ChainPackData { get; set; }
    /// <summary>
    /// Created once per app domain rather than per act instance, so blocks, the model and the UI
    /// all publish and listen on the same aggregator.
    /// </summary>
    public static IEventAggregator EventAggregator = new EventAggregator();

    // 短暂地将画布的参考分辨率强制设为一个比较高的值。以立即禁用画布尺寸改变对破壁小游戏浮窗UI大小的影响，防止漏洞。
    // 在小游戏销毁后恢复原先参考分辨率。
    private readonly Vector2 _eventBreakReferenceResolution = new Vector2(1080, 2340);

    private IRewardStashService _rewardStashService;
    private Vector2 _originnalReferenceResolution;
    private CanvasScaler _canvasScaler;

    public override async Task<bool> StartAsync()
    {
        _rewardStashService = GContext.container.Resolve<IRewardStashService>();
        DrillSystem = new DrillSystem(DrillModel, Ctx);
        GContext.container.Resolve<IRewardStashService>().Reset();

        // 暂时将画布参考分辨率强制设定为一个比较高的值，以禁用画布尺寸改变对破壁小游戏浮窗UI大小的影响，防止漏洞的产生。
        _canvasScaler = GameCore.UIManager.Instance.GetComponent<CanvasScaler>();
        _originnalReferenceResolution = _canvasScaler.referenceResolution;
        _canvasScaler.referenceResolution = _eventBreakReferenceResolution;

        await GameCore.UIManager.Instance.ShowUILoad(UITypes.EventBreakPanel);
        return await base.StartAsync();
    }

    protected override void OnDestroy()
    {
        // Relies on StartAsync having cached the scaler and the original resolution first.
        _canvasScaler.referenceResolution = _originnalReferenceResolution;
        GameCore.UIManager.Instance.DestroyUI(UITypes.EventBreakPanel);
        Debug.Log("[Break] EventBreakAct destroyed.");
        _rewardStashService.Show();
    }
}
