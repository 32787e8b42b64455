/*
 * Turns one JSON object into twenty-two lists of floats, one per property.
 * DeserializeFishStatsConfig only forwards to the JSON constructor. That constructor reads the
 * keys in turn and requires each to be an array of numbers. It throws SerializationException at
 * the first key or element that is not, so no partly filled object ever leaves it. A second
 * constructor takes ready-made lists instead and leaves the json field unset. Resolve and
 * TranslateText do nothing here, and ToString prints every list in declaration order.
 */
using Bright.Serialization;

namespace cfg
{
/// <summary>
/// Sealed, and every property has a private setter, so only the two constructors below assign the
/// lists; the list objects themselves still accept Add, Remove or Clear from anyone holding the
/// reference a getter returns.
/// </summary>
public sealed class FishStatsConfig : Bright.Config.BeanBase
{
    /// <summary>
    /// Holds the node this object was read from, set only as the last step of the JSON constructor;
    /// objects built with the list constructor keep it null, and as a public field any caller can
    /// replace it without affecting the parsed lists.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Reads the 22 keys one block at a time in the order written below, each block reusing the
    /// names __json0, __e0 and __v0 in its own scope; no block compares list lengths with another,
    /// so arrays of different sizes, including empty ones, are all accepted.
    /// </summary>
    public FishStatsConfig(SimpleJSON.JSONNode _json)
    {
        { var __json0 = _json["StrengthToScale"];
          // A value that is an object, string, number or null fails IsArray and aborts the whole
          // constructor; the exception is created without arguments, so it does not carry the name
          // of the key that failed.
          if(!__json0.IsArray) { throw new SerializationException(); }
          // Sizing the list to the array's Count up front means the Add calls below never have to
          // grow it, and the final Count equals the array length because every element is either
          // added or causes a throw.
          StrengthToScale = new System.Collections.Generic.List<float>(__json0.Count);
          // Each element must be a JSON number: a quoted "1.5" is a string and throws, as does a
          // nested array or object. Accepted numbers are narrowed to float in array order, so
          // [0.5, 2, 10] gives the list 0.5f, 2f, 10f.
          foreach (SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToScale.Add(__v0); }
        }
        {
            // Same check-then-copy pattern as the block above, applied to the next key; if this
            // one throws, the list already assigned above is lost with the object, because the
            // exception escapes the constructor.
            var __json0 = _json["VigilanceToTime"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            VigilanceToTime = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  VigilanceToTime.Add(__v0); }
        }
        {
            var __json0 = _json["ExtraUnderwaterOffset"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            ExtraUnderwaterOffset = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  ExtraUnderwaterOffset.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToBarIncrease"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToBarIncrease = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToBarIncrease.Add(__v0); }
        }
        {
            var __json0 = _json["SpeedToBarIncreaseRand"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            SpeedToBarIncreaseRand = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  SpeedToBarIncreaseRand.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToPressBarShakeFreq"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToPressBarShakeFreq = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToPressBarShakeFreq.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToPressBarShakeBounceRatio"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToPressBarShakeBounceRatio = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToPressBarShakeBounceRatio.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToPressBarIncreaseShake"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToPressBarIncreaseShake = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToPressBarIncreaseShake.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToLooseBarShakeFreq"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToLooseBarShakeFreq = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToLooseBarShakeFreq.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToLooseBarShakeBounceRatio"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToLooseBarShakeBounceRatio = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToLooseBarShakeBounceRatio.Add(__v0); }
        }
        {
            var __json0 = _json["StrengthToLooseBarIncreaseShake"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            StrengthToLooseBarIncreaseShake = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  StrengthToLooseBarIncreaseShake.Add(__v0); }
        }
        {
            // The near and far lists for the same prefix are read as two independent arrays, so
            // nothing here enforces any relation between their lengths or values.
            var __json0 = _json["VigilanceToSwimmingNearZ"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            VigilanceToSwimmingNearZ = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  VigilanceToSwimmingNearZ.Add(__v0); }
        }
        {
            var __json0 = _json["VigilanceToSwimmingFarZ"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            VigilanceToSwimmingFarZ = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  VigilanceToSwimmingFarZ.Add(__v0); }
        }
        {
            var __json0 = _json["FishSpeedParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishSpeedParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishSpeedParam.Add(__v0); }
        }
        {
            var __json0 = _json["ReelingToFishSpeedParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            ReelingToFishSpeedParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  ReelingToFishSpeedParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishSkillPerformIncParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishSkillPerformIncParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishSkillPerformIncParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishSkillPerformDecParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishSkillPerformDecParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishSkillPerformDecParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishDistanceToZoneScaleParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishDistanceToZoneScaleParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishDistanceToZoneScaleParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishHeightToZoneScaleParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishHeightToZoneScaleParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishHeightToZoneScaleParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishAnimSpeedParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishAnimSpeedParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishAnimSpeedParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishBackNearRangeParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishBackNearRangeParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishBackNearRangeParam.Add(__v0); }
        }
        {
            var __json0 = _json["FishBackFarRangeParam"];
            if (!__json0.IsArray) { throw new SerializationException(); }
            FishBackFarRangeParam = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; { if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0; }  FishBackFarRangeParam.Add(__v0); }
        }
        // Reached only after all 22 lists parsed without a throw; the node is kept by reference,
        // so later edits to that JSONNode show through this field but not through the already
        // built lists.
        json = _json;
    }

    /// <summary>
    /// Builds the object from lists already in memory, bypassing every JSON check: null lists,
    /// empty lists and any float values are stored as given, and json stays null. Parameters follow
    /// the same order in which the JSON constructor reads its keys.
    /// </summary>
    public FishStatsConfig(System.Collections.Generic.List<float> StrengthToScale, System.Collections.Generic.List<float> VigilanceToTime, System.Collections.Generic.List<float> ExtraUnderwaterOffset, System.Collections.Generic.List<float> StrengthToBarIncrease, System.Collections.Generic.List<float> SpeedToBarIncreaseRand, System.Collections.Generic.List<float> StrengthToPressBarShakeFreq, System.Collections.Generic.List<float> StrengthToPressBarShakeBounceRatio, System.Collections.Generic.List<float> StrengthToPressBarIncreaseShake, System.Collections.Generic.List<float> StrengthToLooseBarShakeFreq, System.Collections.Generic.List<float> StrengthToLooseBarShakeBounceRatio, System.Collections.Generic.List<float> StrengthToLooseBarIncreaseShake, System.Collections.Generic.List<float> VigilanceToSwimmingNearZ, System.Collections.Generic.List<float> VigilanceToSwimmingFarZ, System.Collections.Generic.List<float> FishSpeedParam, System.Collections.Generic.List<float> ReelingToFishSpeedParam, System.Collections.Generic.List<float> FishSkillPerformIncParam, System.Collections.Generic.List<float> FishSkillPerformDecParam, System.Collections.Generic.List<float> FishDistanceToZoneScaleParam, System.Collections.Generic.List<float> FishHeightToZoneScaleParam, System.Collections.Generic.List<float> FishAnimSpeedParam, System.Collections.Generic.List<float> FishBackNearRangeParam, System.Collections.Generic.List<float> FishBackFarRangeParam ) {
        // Each list is stored as the very reference the caller passed, so later changes the caller
        // makes to that list are visible through this object, and changes made through the getters
        // reach the caller's list.
        this.StrengthToScale = StrengthToScale;
        this.VigilanceToTime = VigilanceToTime;
        this.ExtraUnderwaterOffset = ExtraUnderwaterOffset;
        this.StrengthToBarIncrease = StrengthToBarIncrease;
        this.SpeedToBarIncreaseRand = SpeedToBarIncreaseRand;
        this.StrengthToPressBarShakeFreq = StrengthToPressBarShakeFreq;
        this.StrengthToPressBarShakeBounceRatio = StrengthToPressBarShakeBounceRatio;
        this.StrengthToPressBarIncreaseShake = StrengthToPressBarIncreaseShake;
        this.StrengthToLooseBarShakeFreq = StrengthToLooseBarShakeFreq;
        this.StrengthToLooseBarShakeBounceRatio = StrengthToLooseBarShakeBounceRatio;
        this.StrengthToLooseBarIncreaseShake = StrengthToLooseBarIncreaseShake;
        this.VigilanceToSwimmingNearZ = VigilanceToSwimmingNearZ;
        this.VigilanceToSwimmingFarZ = VigilanceToSwimmingFarZ;
        this.FishSpeedParam = FishSpeedParam;
        this.ReelingToFishSpeedParam = ReelingToFishSpeedParam;
        this.FishSkillPerformIncParam = FishSkillPerformIncParam;
        this.FishSkillPerformDecParam = FishSkillPerformDecParam;
        this.FishDistanceToZoneScaleParam = FishDistanceToZoneScaleParam;
        this.FishHeightToZoneScaleParam = FishHeightToZoneScaleParam;
        this.FishAnimSpeedParam = FishAnimSpeedParam;
        this.FishBackNearRangeParam = FishBackNearRangeParam;
        this.FishBackFarRangeParam = FishBackFarRangeParam;
    }

    /// <summary>
    /// Static entry point that just forwards to the JSON constructor, so it throws under the same
    /// conditions and, when it returns, the result is never null.
    /// </summary>
    public static FishStatsConfig DeserializeFishStatsConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishStatsConfig(_json);
    }

    /// <summary>
    /// 鱼咬钩时缩放比例
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToScale { get; private set; }
    /// <summary>
    /// 鱼咬钩时提竿等待时间
    /// </summary>
    public System.Collections.Generic.List<float> VigilanceToTime { get; private set; }
    /// <summary>
    /// These three lists have no summary text, but they are parsed and checked exactly like the
    /// documented ones and, like them, can only be replaced by the constructors.
    /// </summary>
    public System.Collections.Generic.List<float> ExtraUnderwaterOffset { get; private set; }
    public System.Collections.Generic.List<float> StrengthToBarIncrease { get; private set; }
    public System.Collections.Generic.List<float> SpeedToBarIncreaseRand { get; private set; }
    /// <summary>
    /// 按住鱼力时鱼力条震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToPressBarShakeFreq { get; private set; }
    /// <summary>
    /// 按住鱼力时鱼力条震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToPressBarShakeBounceRatio { get; private set; }
    /// <summary>
    /// 按住鱼力时鱼力增加时的震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToPressBarIncreaseShake { get; private set; }
    /// <summary>
    /// 松开鱼力时鱼力条震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToLooseBarShakeFreq { get; private set; }
    /// <summary>
    /// 松开鱼力时鱼力条震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToLooseBarShakeBounceRatio { get; private set; }
    /// <summary>
    /// 松开鱼力时鱼力增加时的震动参数
    /// </summary>
    public System.Collections.Generic.List<float> StrengthToLooseBarIncreaseShake { get; private set; }
    /// <summary>
    /// 鱼警觉度对近浮力的影响
    /// </summary>
    public System.Collections.Generic.List<float> VigilanceToSwimmingNearZ { get; private set; }
    /// <summary>
    /// 鱼警觉度对远浮力的影响
    /// </summary>
    public System.Collections.Generic.List<float> VigilanceToSwimmingFarZ { get; private set; }
    /// <summary>
    /// 鱼类速度计算参数
    /// </summary>
    public System.Collections.Generic.List<float> FishSpeedParam { get; private set; }
    /// <summary>
    /// 我方提竿速度对鱼速影响参数
    /// </summary>
    public System.Collections.Generic.List<float> ReelingToFishSpeedParam { get; private set; }
    /// <summary>
    /// 鱼技能推拉力增加公式参数
    /// </summary>
    public System.Collections.Generic.List<float> FishSkillPerformIncParam { get; private set; }
    /// <summary>
    /// 鱼技能推拉力减少公式参数
    /// </summary>
    public System.Collections.Generic.List<float> FishSkillPerformDecParam { get; private set; }
    /// <summary>
    /// 鱼距离对隔离区显示公式参数
    /// </summary>
    public System.Collections.Generic.List<float> FishDistanceToZoneScaleParam { get; private set; }
    /// <summary>
    /// 鱼深度对隔离区显示公式参数
    /// </summary>
    public System.Collections.Generic.List<float> FishHeightToZoneScaleParam { get; private set; }
    /// <summary>
    /// 鱼类动画播放速度参数
    /// </summary>
    public System.Collections.Generic.List<float> FishAnimSpeedParam { get; private set; }
    /// <summary>
    /// 鱼后撤近范围参数
    /// </summary>
    public System.Collections.Generic.List<float> FishBackNearRangeParam { get; private set; }
    /// <summary>
    /// 鱼后撤远范围参数
    /// </summary>
    public System.Collections.Generic.List<float> FishBackFarRangeParam { get; private set; }
   
    /// <summary>
    /// Type identifier returned by GetTypeId below; it differs from the constants of the other
    /// classes shown with it.
    /// </summary>
    public const int __ID__ = -294485207;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Does nothing with _tables: every property is a plain float list with nothing to link, so
    /// calling it any number of times, or with null, has no effect.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Ignores translator and changes nothing, since no property here is a string that could be
    /// passed through it.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Concatenates each property name, a colon, the text CollectionToString gives for that
        // list, and a comma, in declaration order. The last entry keeps its comma too, so the
        // result starts with "{ StrengthToScale:" and ends with ",}" with no space before the
        // closing brace.
        return "{ "
        + "StrengthToScale:" + Bright.Common.StringUtil.CollectionToString(StrengthToScale) + ","
        + "VigilanceToTime:" + Bright.Common.StringUtil.CollectionToString(VigilanceToTime) + ","
        + "ExtraUnderwaterOffset:" + Bright.Common.StringUtil.CollectionToString(ExtraUnderwaterOffset) + ","
        + "StrengthToBarIncrease:" + Bright.Common.StringUtil.CollectionToString(StrengthToBarIncrease) + ","
        + "SpeedToBarIncreaseRand:" + Bright.Common.StringUtil.CollectionToString(SpeedToBarIncreaseRand) + ","
        + "StrengthToPressBarShakeFreq:" + Bright.Common.StringUtil.CollectionToString(StrengthToPressBarShakeFreq) + ","
        + "StrengthToPressBarShakeBounceRatio:" + Bright.Common.StringUtil.CollectionToString(StrengthToPressBarShakeBounceRatio) + ","
        + "StrengthToPressBarIncreaseShake:" + Bright.Common.StringUtil.CollectionToString(StrengthToPressBarIncreaseShake) + ","
        + "StrengthToLooseBarShakeFreq:" + Bright.Common.StringUtil.CollectionToString(StrengthToLooseBarShakeFreq) + ","
        + "StrengthToLooseBarShakeBounceRatio:" + Bright.Common.StringUtil.CollectionToString(StrengthToLooseBarShakeBounceRatio) + ","
        + "StrengthToLooseBarIncreaseShake:" + Bright.Common.StringUtil.CollectionToString(StrengthToLooseBarIncreaseShake) + ","
        + "VigilanceToSwimmingNearZ:" + Bright.Common.StringUtil.CollectionToString(VigilanceToSwimmingNearZ) + ","
        + "VigilanceToSwimmingFarZ:" + Bright.Common.StringUtil.CollectionToString(VigilanceToSwimmingFarZ) + ","
        + "FishSpeedParam:" + Bright.Common.StringUtil.CollectionToString(FishSpeedParam) + ","
        + "ReelingToFishSpeedParam:" + Bright.Common.StringUtil.CollectionToString(ReelingToFishSpeedParam) + ","
        + "FishSkillPerformIncParam:" + Bright.Common.StringUtil.CollectionToString(FishSkillPerformIncParam) + ","
        + "FishSkillPerformDecParam:" + Bright.Common.StringUtil.CollectionToString(FishSkillPerformDecParam) + ","
        + "FishDistanceToZoneScaleParam:" + Bright.Common.StringUtil.CollectionToString(FishDistanceToZoneScaleParam) + ","
        + "FishHeightToZoneScaleParam:" + Bright.Common.StringUtil.CollectionToString(FishHeightToZoneScaleParam) + ","
        + "FishAnimSpeedParam:" + Bright.Common.StringUtil.CollectionToString(FishAnimSpeedParam) + ","
        + "FishBackNearRangeParam:" + Bright.Common.StringUtil.CollectionToString(FishBackNearRangeParam) + ","
        + "FishBackFarRangeParam:" + Bright.Common.StringUtil.CollectionToString(FishBackFarRangeParam) + ","
        + "}";
    }
}

}
