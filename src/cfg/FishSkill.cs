/*
 * Holds one fish skill's trigger and effect settings. These are HP ranges and intervals as number
 * lists, a stat bonus kind and amount, a special skill kind with its parameters and charge times,
 * a visual effect kind with parameters, a shake animation string, and SpSkillID with its delay.
 * The JSON constructor reads and checks each field in declaration order and throws
 * SerializationException at the first bad one, and DeserializeFishSkill only wraps it. Three
 * fields are enums cast from integers, and no list is cross-checked against another.
 */
namespace cfg
{
public sealed class FishSkill :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Each list field must be a JSON array of numbers, preallocated to its length and filled in
    /// order, so HPPercent [0, 0.5] gives two floats. Array lengths are never compared, which means
    /// HPPercent, MaxDelay and ChargingTime may differ in size.
    /// </summary>
    public FishSkill(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["HPPercent"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["HPPercent"].AsArray; HPPercent = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  HPPercent.Add(__v0); }   }
        { if(!_json["MaxDelay"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["MaxDelay"].AsArray; MaxDelay = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  MaxDelay.Add(__v0); }   }
        // Enum fields go through AsInt and a plain cast. Any integer is therefore accepted, even
        // one that matches no named member of FishBasicStats, while a non-number throws.
        if(!_json["StatsIncType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } StatsIncType = (cfg.FishBasicStats)_json["StatsIncType"].AsInt;
        if(!_json["StatsIncParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StatsIncParam = (float)_json["StatsIncParam"];
        // Follows the same rule as StatsIncType: SpSkillType takes whatever integer the data
        // holds.
        if(!_json["SpSkillType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } SpSkillType = (cfg.FishHPEventTypeAdvanced)_json["SpSkillType"].AsInt;
        { if(!_json["SpSkillParams"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["SpSkillParams"].AsArray; SpSkillParams = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  SpSkillParams.Add(__v0); }   }
        { if(!_json["ChargingTime"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["ChargingTime"].AsArray; ChargingTime = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ChargingTime.Add(__v0); }   }
        // ExecuteTime is a single float, unlike the list-valued timings read just above it.
        if(!_json["ExecuteTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExecuteTime = (float)_json["ExecuteTime"];
        if(!_json["PerformanceType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } PerformanceType = (cfg.FishPerformanceType)_json["PerformanceType"].AsInt;
        { if(!_json["PerformanceParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["PerformanceParam"].AsArray; PerformanceParam = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  PerformanceParam.Add(__v0); }   }
        // ShakeAnimation must be a JSON string. An absent key fails the IsString check and throws.
        if(!_json["ShakeAnimation"].IsString) { throw new Bright.Serialization.SerializationException(); }  ShakeAnimation = (string)_json["ShakeAnimation"];
        // SpSkillID is kept as a plain int; nothing in this class looks it up in another table,
        // and Resolve is empty.
        if(!_json["SpSkillID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpSkillID = (int)_json["SpSkillID"];
        if(!_json["SpSkillDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpSkillDelay = (float)_json["SpSkillDelay"];
        // Stored only after every field has succeeded, so a thrown exception leaves no partly
        // built instance reachable.
        json = _json;
    }

    /// <summary>
    /// Assigns all thirteen values as given, without validation. Lists are kept by reference, and
    /// json stays null.
    /// </summary>
    public FishSkill(System.Collections.Generic.List<float> HPPercent, System.Collections.Generic.List<float> MaxDelay, cfg.FishBasicStats StatsIncType, float StatsIncParam, cfg.FishHPEventTypeAdvanced SpSkillType, System.Collections.Generic.List<float> SpSkillParams, System.Collections.Generic.List<float> ChargingTime, float ExecuteTime, cfg.FishPerformanceType PerformanceType, System.Collections.Generic.List<float> PerformanceParam, string ShakeAnimation, int SpSkillID, float SpSkillDelay ) 
    {
        this.HPPercent = HPPercent;
        this.MaxDelay = MaxDelay;
        this.StatsIncType = StatsIncType;
        this.StatsIncParam = StatsIncParam;
        this.SpSkillType = SpSkillType;
        this.SpSkillParams = SpSkillParams;
        this.ChargingTime = ChargingTime;
        this.ExecuteTime = ExecuteTime;
        this.PerformanceType = PerformanceType;
        this.PerformanceParam = PerformanceParam;
        this.ShakeAnimation = ShakeAnimation;
        this.SpSkillID = SpSkillID;
        this.SpSkillDelay = SpSkillDelay;
    }

    public static FishSkill DeserializeFishSkill(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishSkill(_json);
    }

    /// <summary>
    /// 在HP[0]到H[1]下会触发,如果有多个，取最小间隔值,原则上一般为0-1，预留配置
    /// </summary>
    public System.Collections.Generic.List<float> HPPercent { get; private set; }
    /// <summary>
    /// 触发间隔
    /// </summary>
    public System.Collections.Generic.List<float> MaxDelay { get; private set; }
    /// <summary>
    /// 基础属性值加成类型
    /// </summary>
    public cfg.FishBasicStats StatsIncType { get; private set; }
    /// <summary>
    /// 基础属性加成参数
    /// </summary>
    public float StatsIncParam { get; private set; }
    /// <summary>
    /// 特殊技能类型
    /// </summary>
    public cfg.FishHPEventTypeAdvanced SpSkillType { get; private set; }
    /// <summary>
    /// 特殊技能类型参数
    /// </summary>
    public System.Collections.Generic.List<float> SpSkillParams { get; private set; }
    /// <summary>
    /// 蓄能时间，在触发后会进入蓄能阶段，时间到达后释放特殊技能，这两个list一一对应
    /// </summary>
    public System.Collections.Generic.List<float> ChargingTime { get; private set; }
    /// <summary>
    /// 特殊技能的释放时间，在这个时间段内特殊技能的参数会发生变化
    /// </summary>
    public float ExecuteTime { get; private set; }
    /// <summary>
    /// 动画开始时的视觉效果类型
    /// </summary>
    public cfg.FishPerformanceType PerformanceType { get; private set; }
    /// <summary>
    /// 视觉效果参数
    /// </summary>
    public System.Collections.Generic.List<float> PerformanceParam { get; private set; }
    /// <summary>
    /// Holds the text read from the required ShakeAnimation string. It is used as stored, since
    /// TranslateText does nothing here.
    /// </summary>
    public string ShakeAnimation { get; private set; }
    /// <summary>
    /// 出手技能ID
    /// </summary>
    public int SpSkillID { get; private set; }
    /// <summary>
    /// 出手技能延迟时间
    /// </summary>
    public float SpSkillDelay { get; private set; }
    public const int __ID__ = -1615185223;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Enum fields print through their own ToString, so an integer with no named member prints
        // as the bare number.
        return "{ "
        + "HPPercent:" + Bright.Common.StringUtil.CollectionToString(HPPercent) + ","
        + "MaxDelay:" + Bright.Common.StringUtil.CollectionToString(MaxDelay) + ","
        + "StatsIncType:" + StatsIncType + ","
        + "StatsIncParam:" + StatsIncParam + ","
        + "SpSkillType:" + SpSkillType + ","
        + "SpSkillParams:" + Bright.Common.StringUtil.CollectionToString(SpSkillParams) + ","
        + "ChargingTime:" + Bright.Common.StringUtil.CollectionToString(ChargingTime) + ","
        + "ExecuteTime:" + ExecuteTime + ","
        + "PerformanceType:" + PerformanceType + ","
        + "PerformanceParam:" + Bright.Common.StringUtil.CollectionToString(PerformanceParam) + ","
        + "ShakeAnimation:" + ShakeAnimation + ","
        + "SpSkillID:" + SpSkillID + ","
        + "SpSkillDelay:" + SpSkillDelay + ","
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
