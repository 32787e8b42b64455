using GameCore;
using Script.RuntimeScript.Interface;
using UnityEngine;
using Script.RuntimeScript.model.Data;

/// <summary>
/// Animation timings; int values are milliseconds, float values are seconds.
/// </summary>
public class SandDigEventConst
{
    /// <summary>
    /// 大铲动画时长
    /// </summary>
    public const int BigShovelAnimTime = 1166;
    /// <summary>
    /// 大铲光消失时间
    /// </summary>
    public const int BigShovelEffectTime = 833;
    /// <summary>
    /// 大铲光消失延迟
    /// </summary>
    public const int BigShovelEffectDisappearDelay = 1500;
    /// <summary>
    /// 大铲方块消失动画时长
    /// </summary>
    public const int BigShovelBlockAnimTime = 866;
    /// <summary>
    /// 大铲方块消失消失时间
    /// </summary>
    public const int BigShovelBlockDisappearTime = 1366;

    /// <summary>
    /// 铲子动画时长
    /// </summary>
    public const int ShovelAnimTime = 750;
    /// <summary>
    /// 铲子光消失时间
    /// </summary>
    public const int ShovelEffectTime = 500;
    /// <summary>
    /// 铲子光消失延迟
    /// </summary>
    public const int ShovelEffectDisappearDelay = 1500;
    /// <summary>
    /// 铲子方块消失动画时长
    /// </summary>
    public const int ShovelBlockAnimTime = 533;
    /// <summary>
    /// 铲子方块消失消失时间
    /// </summary>
    public const int ShovelBlockDisappearTime = 1033;

    /// <summary>
    /// Milliseconds before a bomb-cleared block disappears.
    /// </summary>
    public const int BombBlockDisappearTime = 1666;

    /// <summary>
    /// Milliseconds between successive blocks in a clear; the second is the total disappear time.
    /// </summary>
    public const int ClearBlockDisappearI = 66;
    public const int ClearBlockDisappearTime = 1366;

    /// <summary>
    /// 方块露出光消失延迟
    /// </summary>
    public const int UpDelay = 1500;
    /// <summary>
    /// 方块拿出光消失延迟
    /// </summary>
    public const int InUpDelay = 250;

    /// <summary>
    /// 方块抬起高度
    /// </summary>
    public const int UpValue = -5;
    /// <summary>
    /// 方块抬起时间
    /// </summary>
    public const float UpTime = 0.5f;
    /// <summary>
    /// 方块抬起比例
    /// </summary>
    public const float UpScale = 2f;
    /// <summary>
    /// 方块抬起持续时间
    /// </summary>
    public const int UpWaitTime = 800;
    /// <summary>
    /// 资源展示时间
    /// </summary>
    public const int ResourceEffectTime = 1100;
    /// <summary>
    /// 资源收回时的大小比例
    /// </summary>
    public const float GetScale = 0.6f;
    /// <summary>
    /// 资源收回放大缩小时间
    /// </summary>
    public const float GetScaleTime = 0.6f;
    /// <summary>
    /// 挖出的互动项偏移值
    /// </summary>
    public const float TargetPropOffsetZ = -0.15f;
}

/// <summary>
/// Event payload carrying the board effect that triggered an explosion.
/// </summary>
public struct ExplosionClick
{
    public BroadEffectInterface effect;

    public ExplosionClick(BroadEffectInterface effect)
    {
        this.effect = effect;
    }
}
/// <summary>
/// Sent when a dug-out prop's effect finishes.
/// </summary>
public struct GridPropEffectOver
{
    public int propId;
    public bool isNormal;
    public GridPropEffectOver(int value,bool isNormal = false)
    {
        propId = value;
        this.isNormal = isNormal;
    }
}
/// <summary>
/// 沙滩挖掘格子点击事件
/// </summary>
public class EventGridClick
{
    public GridData Data;
    public bool PassiveClick;
    /// <summary>
    /// Not set by the constructor; callers assign it after creation.
    /// </summary>
    public bool IsBigDig;
    public EventGridClick(GridData data, bool passiveClick = false)
    {
        Data = data;
        PassiveClick = passiveClick;
    }
}
/// <summary>
/// 更新底部动画
/// </summary>
public struct RefreshHomePanelSandDigBar
{
    public int activityInt;
    public RefreshHomePanelSandDigBar(int add)
    {
        activityInt = add;
    }
}
/// <summary>
/// 切换管卡
/// </summary>
public struct EventSandDigNewClamp
{
    public int ClampId;
    public EventSandDigNewClamp(int clampId)
    {
        ClampId = clampId;
    }
}
/// <summary>
/// 更新铲子数量
/// </summary>
public struct EventSandDigAddItem
{
    public int Id;
    public int Count;
    public Vector3 Pos;
    public EventSandDigAddItem(int id, int count,Vector3 pos)
    {
        Id = id;
        Count = count;
        Pos = pos;
    }
}
/// <summary>
/// 铲子数量变化（使用铲子后刷新显示）
/// </summary>
public struct EventSandDigPropUpdate
{
}
