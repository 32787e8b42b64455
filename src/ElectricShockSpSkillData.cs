/*
 * Follows the same lifecycle as the Corrupt skill data, but for an ElectricShock label: Type is
 * preset to ElectricShock and set again in StartSkill. Only the audio, screen, bar, fish icon and
 * fish jump getters read the config, and FxFishJump reads its FxFish field. The other effect
 * getters return empty strings and GetBarTarget returns null, so this skill has no target bar.
 */
using cfg;
using UnityEngine;

public class ElectricShockSpSkillData : MonoBehaviour, IFishSpSkillData
{
    public FishSkill fishSkill { get; set; }
    public SpKillType Type { get; set; } = SpKillType.ElectricShock;
    public FishSpSkillLabel spSkillLabel { get; set; }
    public ElectricShock spSkill { get; set; }
    public int StopCount { get; set; }
    public bool InProgress { get; set; }
    public bool End { get; set; }

    public void StartSkill(FishSpSkillLabel fishSpSkill)
    {
        Type = SpKillType.ElectricShock;
        this.spSkillLabel = fishSpSkill;
        // Any label that is not an ElectricShock leaves spSkill null.
        this.spSkill = fishSpSkill as ElectricShock;
        End = false;
        Debug.Log("StartSkill");
    }
    
    public void RefreshSkill(FishSpSkillLabel fishSpSkill)
    {
        this.spSkillLabel = fishSpSkill;
        this.spSkill = fishSpSkill as ElectricShock;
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
    public string FxBar() { return spSkill.FxBar; }
    public string FxProgressInc() { return ""; }
    /// <summary>
    /// Not part of IFishSpSkillData; like FxProgressInc, it returns an empty string.
    /// </summary>
    public string FxProgressDec() { return ""; }
    public string FxFishIcon() { return spSkill.FxFishIcon; }
    public BarTarget GetBarTarget() { return null; }
    public string FxFishJump() { return spSkill.FxFish; }
    public string FxWater() { return ""; }
    public string FxFishSkillAppend() { return ""; }
    public string FxFishJumpWater() { return ""; }
    public string FxFishStruggle() { return ""; }

    public string FxWaterSplash() { return ""; }
}
