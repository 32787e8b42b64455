/*
 * Holds the state of one building upgrade and its next stage for the lock page, as plain public
 * fields with no behaviour of its own.
 */
using System.Collections.Generic;

//锁页面数据
public class BuildingData
{
    public float upgradeTime;
    public int curStep;
    public int areaStepCount;
    public int turnOffTimeScale;
    
    public bool isConstructionCost;// 是否可解锁
    public int required;   // 解锁需要技能等级
    
    public ulong NextUpgradeCost;//下一次升级需要

    public List<int> benefitsLevel;
    
    public string Icon;
    public string Title_l10n_key;
    // 是否显示箭头和亦箱子奖励
    public List<int> DisplaySwitch;
    
    public int Rewards;
    //下一阶段需要的步数
    public int NextStep;
    //下一阶段需要的次数
    public int NextStepCount;
    
    public int NextTimelineId;
    public float NextStartTime;
    public float NextDuration;
}
