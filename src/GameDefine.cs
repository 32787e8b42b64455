using System;
using UnityEngine;

/// <summary>
/// Holds three strings for a drop effect: mode, bone and fx name.
/// </summary>
public class DropAfterDrop
{
    public String Mode;
    public String Bone;
    public String Fx;
    public DropAfterDrop(string mode, string bone, string fx)
    {
        Mode = mode;
        Bone = bone;
        Fx = fx;
    }
}
/// <summary>
/// 播放捕获新卡动效的事件
/// </summary>
public class PlayNewItemFxEvent
{
    /// <summary>
    /// 动效名称
    /// </summary>
    public string fxName;
    /// <summary>
    /// 音效名称
    /// </summary>
    public string audioName;
    /// <summary>
    /// 暗幕过渡
    /// </summary>
    public bool IsDarkness = false;
    /// <summary>
    /// 播放动画最大等待时间
    /// </summary>
    public float PerformanceDelay;
    /// <summary>
    /// No comment in this file describes what the type value means, and the shown code does not
    /// read it.
    /// </summary>
    public int type;
}
