/*
 * Parses the settings of one special fishing skill from JSON as a subclass of FishSpSkillLabel.
 * The base constructor receives the node first. This class then reads four float arrays and six
 * strings, throwing a SerializationException on the first field of the wrong JSON kind. Resolve
 * and TranslateText do only what the base does, and ToString shows only the fields declared here.
 */
namespace cfg
{
/// <summary>
/// 抓鱼特殊技能
/// </summary>
public sealed class ElectricShock :  cfg.FishSpSkillLabel 
{
    /// <summary>
    /// Chaining to base(_json) runs the base constructor before any field below is read, so a
    /// failure there prevents these checks from running at all.
    /// </summary>
    public ElectricShock(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { var __json0 = _json["ShockPeriod"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ShockPeriod = new System.Collections.Generic.List<System.Single>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Single __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Single)((System.Single)__e0);  ShockPeriod.Add(__v0); }   }
        { var __json0 = _json["BarRandBigParam"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } BarRandBigParam = new System.Collections.Generic.List<System.Single>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Single __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Single)((System.Single)__e0);  BarRandBigParam.Add(__v0); }   }
        { var __json0 = _json["BarRandNormalParam"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } BarRandNormalParam = new System.Collections.Generic.List<System.Single>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Single __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Single)((System.Single)__e0);  BarRandNormalParam.Add(__v0); }   }
        { var __json0 = _json["DecayTime"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DecayTime = new System.Collections.Generic.List<System.Single>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Single __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Single)((System.Single)__e0);  DecayTime.Add(__v0); }   }
        // The six effect and audio names are read as strings only. A JSON number in any of them
        // throws instead of being converted.
        if(!_json["FxFish"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxFish = (string)((System.String)_json["FxFish"]);
        if(!_json["FxScreen"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxScreen = (string)((System.String)_json["FxScreen"]);
        if(!_json["FxBar"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxBar = (string)((System.String)_json["FxBar"]);
        if(!_json["FxFishIcon"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxFishIcon = (string)((System.String)_json["FxFishIcon"]);
        if(!_json["AudioScreen"].IsString) { throw new Bright.Serialization.SerializationException(); }  AudioScreen = (string)((System.String)_json["AudioScreen"]);
        if(!_json["AudioRewardFish"].IsString) { throw new Bright.Serialization.SerializationException(); }  AudioRewardFish = (string)((System.String)_json["AudioRewardFish"]);
    }

    /// <summary>
    /// Uses the base's parameterless constructor and stores the lists by reference without checks.
    /// </summary>
    public ElectricShock(System.Collections.Generic.List<float> ShockPeriod, System.Collections.Generic.List<float> BarRandBigParam, System.Collections.Generic.List<float> BarRandNormalParam, System.Collections.Generic.List<float> DecayTime, string FxFish, string FxScreen, string FxBar, string FxFishIcon, string AudioScreen, string AudioRewardFish ) : base() 
    {
        this.ShockPeriod = ShockPeriod;
        this.BarRandBigParam = BarRandBigParam;
        this.BarRandNormalParam = BarRandNormalParam;
        this.DecayTime = DecayTime;
        this.FxFish = FxFish;
        this.FxScreen = FxScreen;
        this.FxBar = FxBar;
        this.FxFishIcon = FxFishIcon;
        this.AudioScreen = AudioScreen;
        this.AudioRewardFish = AudioRewardFish;
    }

    public static ElectricShock DeserializeElectricShock(SimpleJSON.JSONNode _json)
    {
        return new ElectricShock(_json);
    }

    /// <summary>
    /// The float lists have no bounds or length rules enforced in this class.
    /// </summary>
    public System.Collections.Generic.List<float> ShockPeriod { get; private set; }
    public System.Collections.Generic.List<float> BarRandBigParam { get; private set; }
    public System.Collections.Generic.List<float> BarRandNormalParam { get; private set; }
    public System.Collections.Generic.List<float> DecayTime { get; private set; }
    public string FxFish { get; private set; }
    public string FxScreen { get; private set; }
    public string FxBar { get; private set; }
    public string FxFishIcon { get; private set; }
    public string AudioScreen { get; private set; }
    public string AudioRewardFish { get; private set; }

    /// <summary>
    /// Overrides the base's type id with this class's own fixed constant.
    /// </summary>
    public const int __ID__ = -1874020507;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Adds nothing of its own, since none of this class's fields refer to other tables.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    /// <summary>
    /// Forwards only to the base, because none of the strings here are passed to the translator.
    /// </summary>
    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Omits any fields the base may declare, and leaves a trailing comma before the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ShockPeriod:" + Bright.Common.StringUtil.CollectionToString(ShockPeriod) + ","
        + "BarRandBigParam:" + Bright.Common.StringUtil.CollectionToString(BarRandBigParam) + ","
        + "BarRandNormalParam:" + Bright.Common.StringUtil.CollectionToString(BarRandNormalParam) + ","
        + "DecayTime:" + Bright.Common.StringUtil.CollectionToString(DecayTime) + ","
        + "FxFish:" + FxFish + ","
        + "FxScreen:" + FxScreen + ","
        + "FxBar:" + FxBar + ","
        + "FxFishIcon:" + FxFishIcon + ","
        + "AudioScreen:" + AudioScreen + ","
        + "AudioRewardFish:" + AudioRewardFish + ","
        + "}";
    }
}

}
