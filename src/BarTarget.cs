/*
 * Plain holder for the bar speeds, percentages and effect asset names that
 * CorruptSpSkillData.GetBarTarget copies from its Corrupt config.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 鱼技能数据.
/// </summary>
public class BarTarget
{
    public float CorruptSpeed;
    public float ClearSpeed;
    public float CorruptMaxPercent;
    public float CorruptBarIncPercent;
    public float CorruptBarDecPercent;
    public string fx_target_bar_bg;
    public string fx_target_bar;
    public string fx_target_bar_highlight;
    public string bar_target;
    public string highlight;
    public string fxScreenWarning;
}
