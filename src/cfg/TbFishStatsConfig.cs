/*
 * Holds one FishStatsConfig record read from a JSON array that must contain exactly one element,
 * and exposes the record's float lists through pass-through properties; Resolve and TranslateText
 * are forwarded to the record unchanged.
 */
namespace cfg
{
public sealed class TbFishStatsConfig
{
    private readonly FishStatsConfig _data;

    public TbFishStatsConfig(SimpleJSON.JSONNode _json) 
    {
        // A non-array root, such as a JSON object, is rejected before the count check, and the
        // exception carries no message.
        if (!_json.IsArray) throw new Bright.Serialization.SerializationException();
        
        
        // Both [] and [a, b] throw here, so any constructed instance read its record from index 0
        // of a one-element array.
        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }
        _data = FishStatsConfig.DeserializeFishStatsConfig(_json[0]);
    }

    /// <summary>
    /// Every property below returns the record's list at access time; this class checks neither
    /// list lengths nor values, so callers indexing into them depend on the data supplying enough
    /// elements.
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToScale => _data.StrengthToScale;
    public System.Collections.Generic.List<float> VigilanceToTime => _data.VigilanceToTime;
    public System.Collections.Generic.List<float> ExtraUnderwaterOffset => _data.ExtraUnderwaterOffset;
    public System.Collections.Generic.List<float> StrengthToBarIncrease => _data.StrengthToBarIncrease;
    public System.Collections.Generic.List<float> SpeedToBarIncreaseRand => _data.SpeedToBarIncreaseRand;
    public System.Collections.Generic.List<float> StrengthToPressBarShakeFreq => _data.StrengthToPressBarShakeFreq;
    public System.Collections.Generic.List<float> StrengthToPressBarShakeBounceRatio => _data.StrengthToPressBarShakeBounceRatio;
    public System.Collections.Generic.List<float> StrengthToPressBarIncreaseShake => _data.StrengthToPressBarIncreaseShake;
    public System.Collections.Generic.List<float> StrengthToLooseBarShakeFreq => _data.StrengthToLooseBarShakeFreq;
    public System.Collections.Generic.List<float> StrengthToLooseBarShakeBounceRatio => _data.StrengthToLooseBarShakeBounceRatio;
    public System.Collections.Generic.List<float> StrengthToLooseBarIncreaseShake => _data.StrengthToLooseBarIncreaseShake;
    public System.Collections.Generic.List<float> VigilanceToSwimmingNearZ => _data.VigilanceToSwimmingNearZ;
    public System.Collections.Generic.List<float> VigilanceToSwimmingFarZ => _data.VigilanceToSwimmingFarZ;
    public System.Collections.Generic.List<float> FishSpeedParam => _data.FishSpeedParam;
    public System.Collections.Generic.List<float> ReelingToFishSpeedParam => _data.ReelingToFishSpeedParam;
    public System.Collections.Generic.List<float> FishSkillPerformIncParam => _data.FishSkillPerformIncParam;
    public System.Collections.Generic.List<float> FishSkillPerformDecParam => _data.FishSkillPerformDecParam;
    public System.Collections.Generic.List<float> FishDistanceToZoneScaleParam => _data.FishDistanceToZoneScaleParam;
    public System.Collections.Generic.List<float> FishHeightToZoneScaleParam => _data.FishHeightToZoneScaleParam;
    public System.Collections.Generic.List<float> FishAnimSpeedParam => _data.FishAnimSpeedParam;
    public System.Collections.Generic.List<float> FishBackNearRangeParam => _data.FishBackNearRangeParam;
    public System.Collections.Generic.List<float> FishBackFarRangeParam => _data.FishBackFarRangeParam;

    /// <summary>
    /// Resolve receives the shared table dictionary and hands it to the single record; nothing in
    /// this class reads or changes the dictionary.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    /// <summary>
    /// The translator delegate is passed through untouched; its effect on the record's text is
    /// decided inside FishStatsConfig.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}
}
