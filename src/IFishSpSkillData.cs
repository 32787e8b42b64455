/*
 * Contract for a fish special skill: lifecycle calls that update InProgress, End and StopCount,
 * and getters for the skill's effect and audio asset names. The implementations here return empty
 * strings for effects a skill lacks, and GetBarTarget may return null.
 */
using cfg;

public interface IFishSpSkillData
{
    FishSkill fishSkill { get; set; }
    SpKillType Type { get;  set; }
    FishSpSkillLabel spSkillLabel { get; set; }
    int StopCount { get; set; }
    /// <summary>
    /// 技能是否正在进行
    /// </summary>
    bool InProgress { get; set; }
    /// <summary>
    /// 技能是否结束  
    /// </summary>
    bool End { get; set; }
    void StartSkill(FishSpSkillLabel fishSpSkill);
    void RefreshSkill(FishSpSkillLabel fishSpSkill);
    void EndSkill();

    public string AudioScreen();
    public string AudioRewardFish();
    public string FxScreen();
    public string FxBar();
    public string FxProgressInc();
    public string FxFishIcon();
    public string FxFishJump();
    public string FxWater();
    public string FxFishSkillAppend();
    public string FxFishJumpWater();
    public string FxFishStruggle();
    public string FxWaterSplash();
    
    public BarTarget GetBarTarget();
}
