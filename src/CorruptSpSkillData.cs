/*
 * Tracks a fish's Corrupt special skill and hands its config out as audio, effect and bar values.
 * StartSkill and RefreshSkill both store the label and its Corrupt cast. RefreshSkill also
 * increments StopCount and clears InProgress, while EndSkill only sets End. Every config getter
 * reads spSkill, so StartSkill or RefreshSkill must have run with a Corrupt label first.
 */
using cfg;
using UnityEngine;

public class CorruptSpSkillData : MonoBehaviour, IFishSpSkillData
{
    public FishSkill fishSkill { get; set; }
    public SpKillType Type { get; set; }
    public FishSpSkillLabel spSkillLabel { get; set; }
    public Corrupt spSkill { get; set; }
    public int StopCount { get; set; }
    public bool InProgress { get; set; }
    public bool End { get; set; }

    public void StartSkill(FishSpSkillLabel fishSpSkill)
    {
        Type = SpKillType.Corrupt;
        this.spSkillLabel = fishSpSkill;
        // The as cast yields null for any label that is not a Corrupt.
        this.spSkill = fishSpSkill as Corrupt;
        End = false;
        Debug.Log("StartSkill");
    }
    public void RefreshSkill(FishSpSkillLabel fishSpSkill)
    {
        this.spSkillLabel = fishSpSkill;
        this.spSkill = fishSpSkill as Corrupt;
        // StopCount is never reset here and StartSkill leaves it as it was, so it counts every
        // refresh over the component's life.
        StopCount++;
        InProgress = false;
        End = false;
        Debug.Log("RefreshSkill");
    }
    public void EndSkill()
    {
        End = true;
        Debug.Log("EndSkill");
    }
    
    
    public string AudioScreen() { return spSkill.AudioScreen; }
    public string AudioRewardFish()
    {
        return spSkill.AudioRewardFish;
    }
    public string FxScreen() { return spSkill.FxScreen; }
    public string FxBar() { return ""; }
    public string FxProgressInc() { return spSkill.FxProgressInc; }
    public string FxFishIcon() { return ""; }
    public string FxFishJump() { return spSkill.FxFishJump; }
    public string FxWater()
    {
        // The config marks an absent effect with the literal "None", which is turned into an empty
        // string for callers.
        if(spSkill.FxWater == "None")
            return "";
        return spSkill.FxWater; 
    }
    public string FxFishSkillAppend()
    {
        if(spSkill.FxFishSkillAppend == "None")
            return "";
        return spSkill.FxFishSkillAppend; 
    }
    public string FxFishJumpWater() { return spSkill.FxFishJumpWater; }
    public string FxFishStruggle() { return spSkill.FxFishStruggle; }
    
    public BarTarget GetBarTarget()
    {
        return new BarTarget()
        {
            CorruptSpeed = spSkill.CorruptSpeed, 
            ClearSpeed = spSkill.ClearSpeed, 
            CorruptMaxPercent = spSkill.CorruptMaxPercent,
            CorruptBarIncPercent = spSkill.CorruptBarIncPercent,
            CorruptBarDecPercent = spSkill.CorruptBarDecPercent,
            fx_target_bar_bg = spSkill.FxBarBottom,
            fx_target_bar = spSkill.FxBar,
            fx_target_bar_highlight = spSkill.FxProgressInc,
            bar_target = spSkill.BarBg,
            highlight = spSkill.EdgeBg,
            fxScreenWarning = this.spSkill.FxScreenWarning,
        };
    }

    public string FxWaterSplash() { return spSkill.FxWaterSplash; }
}
