/*
 * Holds one set of tuning values for robot partners and friend recommendation, read from a JSON
 * object or passed in field by field. The JSON constructor validates and converts the fields in
 * declaration order and throws SerializationException at the first field of the wrong JSON kind.
 * DeserializeEventPartnerConfig forwards to that constructor. The class has no logic beyond
 * parsing, storage and ToString, so how its ranges and windows are interpreted is left to the code
 * that reads the properties.
 */
namespace cfg
{
/// <summary>
/// 配置总表
/// </summary>
public sealed class EventPartnerConfig :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Source node, kept only after the whole object has parsed; null when the field-wise
    /// constructor was used.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// RobotAcceptProb and RobotRecommendCount are read as float and the other scalars as int.
    /// Every list must be a JSON array whose items are all numbers. No list length is enforced, so
    /// a range such as RobotAcceptTime [5,30] is accepted just as [5] or [] would be, and nothing
    /// checks that a first element is below a second. Because checks run in order, a bad
    /// RobotAcceptTime throws before any later key is looked at.
    /// </summary>
    public EventPartnerConfig(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["RobotAcceptProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RobotAcceptProb = (float)_json["RobotAcceptProb"];   }
        { var _json1 = _json["RobotAcceptTime"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotAcceptTime = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; RobotAcceptTime.Add(__v); }   }
        { var _json1 = _json["RobotAgreeTime"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotAgreeTime = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; RobotAgreeTime.Add(__v); }   }
        { if(!_json["RobotPointsMultiple"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RobotPointsMultiple = (int)_json["RobotPointsMultiple"];   }
        { if(!_json["MatchAgreeTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MatchAgreeTime = (int)_json["MatchAgreeTime"];   }
        { var _json1 = _json["FriendRecommendParam1"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FriendRecommendParam1 = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; FriendRecommendParam1.Add(__v); }   }
        { var _json1 = _json["FriendRecommendParam2"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FriendRecommendParam2 = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; FriendRecommendParam2.Add(__v); }   }
        { if(!_json["FriendRecommendListRefreshTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FriendRecommendListRefreshTime = (int)_json["FriendRecommendListRefreshTime"];   }
        { if(!_json["RobotRecommendTriggerCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RobotRecommendTriggerCount = (int)_json["RobotRecommendTriggerCount"];   }
        { if(!_json["RobotRecommendCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RobotRecommendCount = (float)_json["RobotRecommendCount"];   }
        { var _json1 = _json["RobotDailyActiveTimeWindow"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotDailyActiveTimeWindow = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; RobotDailyActiveTimeWindow.Add(__v); }   }
        { var _json1 = _json["RobotSingleAddPointsTimeWindow"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotSingleAddPointsTimeWindow = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; RobotSingleAddPointsTimeWindow.Add(__v); }   }
        { var _json1 = _json["RobotSingleAddPointsOperations"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotSingleAddPointsOperations = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; RobotSingleAddPointsOperations.Add(__v); }   }
        { if(!_json["RobotMaxActivationCountPer24h"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RobotMaxActivationCountPer24h = (int)_json["RobotMaxActivationCountPer24h"];   }
   // Assigned after the last check, so the node is never kept for an object whose parsing failed.
   json = _json;

    }

    /// <summary>
    /// Stores each argument as given, without the kind checks the JSON constructor performs; json
    /// stays null.
    /// </summary>
    public EventPartnerConfig(float RobotAcceptProb, System.Collections.Generic.List<int> RobotAcceptTime, System.Collections.Generic.List<int> RobotAgreeTime, int RobotPointsMultiple, int MatchAgreeTime, System.Collections.Generic.List<int> FriendRecommendParam1, System.Collections.Generic.List<int> FriendRecommendParam2, int FriendRecommendListRefreshTime, int RobotRecommendTriggerCount, float RobotRecommendCount, System.Collections.Generic.List<int> RobotDailyActiveTimeWindow, System.Collections.Generic.List<int> RobotSingleAddPointsTimeWindow, System.Collections.Generic.List<int> RobotSingleAddPointsOperations, int RobotMaxActivationCountPer24h ) 
    {
        // Taken as given; no range such as 0 to 1 is enforced here.
        this.RobotAcceptProb = RobotAcceptProb;
        // Lists are kept as the caller's instances, not copies, so later edits by the caller
        // change this config too.
        this.RobotAcceptTime = RobotAcceptTime;
        this.RobotAgreeTime = RobotAgreeTime;
        this.RobotPointsMultiple = RobotPointsMultiple;
        this.MatchAgreeTime = MatchAgreeTime;
        // FriendRecommendParam1 and FriendRecommendParam2 are separate lists, and nothing here
        // relates their lengths or contents.
        this.FriendRecommendParam1 = FriendRecommendParam1;
        this.FriendRecommendParam2 = FriendRecommendParam2;
        this.FriendRecommendListRefreshTime = FriendRecommendListRefreshTime;
        this.RobotRecommendTriggerCount = RobotRecommendTriggerCount;
        // Kept as float, matching the float cast in the JSON constructor.
        this.RobotRecommendCount = RobotRecommendCount;
        // The time-window lists are stored as plain int lists with no pairing or ordering check.
        this.RobotDailyActiveTimeWindow = RobotDailyActiveTimeWindow;
        this.RobotSingleAddPointsTimeWindow = RobotSingleAddPointsTimeWindow;
        this.RobotSingleAddPointsOperations = RobotSingleAddPointsOperations;
        this.RobotMaxActivationCountPer24h = RobotMaxActivationCountPer24h;
    }

    /// <summary>
    /// Thin wrapper over the JSON constructor, throwing the same exceptions.
    /// </summary>
    public static EventPartnerConfig DeserializeEventPartnerConfig(SimpleJSON.JSONNode _json)
    {
        return new EventPartnerConfig(_json);
    }

    /// <summary>
    /// 机器人接受好友申请的概率
    /// </summary>
    public float RobotAcceptProb { get; private set; }
    /// <summary>
    /// 机器人接受时间范围（单位秒）
    /// </summary>
    public System.Collections.Generic.List<int> RobotAcceptTime { get; private set; }
    /// <summary>
    /// 匹配延迟同意时间范围（单位秒）
    /// </summary>
    public System.Collections.Generic.List<int> RobotAgreeTime { get; private set; }
    /// <summary>
    /// 积分类事件持续时间内获得的积分翻倍倍数
    /// </summary>
    public int RobotPointsMultiple { get; private set; }
    /// <summary>
    /// 匹配延迟同意时间
    /// </summary>
    public int MatchAgreeTime { get; private set; }
    /// <summary>
    /// #为玩家游戏活跃度等级＞1的次数
    /// </summary>
    public System.Collections.Generic.List<int> FriendRecommendParam1 { get; private set; }
    /// <summary>
    /// #为玩家游戏总等级
    /// </summary>
    public System.Collections.Generic.List<int> FriendRecommendParam2 { get; private set; }
    /// <summary>
    /// 推荐列表刷新秒数
    /// </summary>
    public int FriendRecommendListRefreshTime { get; private set; }
    /// <summary>
    /// 伙伴积分达成触发机器人推荐的次数
    /// </summary>
    public int RobotRecommendTriggerCount { get; private set; }
    /// <summary>
    /// #机器人在补充推荐列表时，补充成真人的个数
    /// </summary>
    public float RobotRecommendCount { get; private set; }
    /// <summary>
    /// 机器人每日活跃的时间窗口定义（单位秒）
    /// </summary>
    public System.Collections.Generic.List<int> RobotDailyActiveTimeWindow { get; private set; }
    /// <summary>
    /// 机器人单此加好友积分的时间窗口（为了让好友能明显看到加积分的过程，不要太快）
    /// </summary>
    public System.Collections.Generic.List<int> RobotSingleAddPointsTimeWindow { get; private set; }
    /// <summary>
    /// 机器人单次随机加积分的候选操作（整数形式）
    /// </summary>
    public System.Collections.Generic.List<int> RobotSingleAddPointsOperations { get; private set; }
    /// <summary>
    /// 机器人一天中可以触发活动的最大次数
    /// </summary>
    public int RobotMaxActivationCountPer24h { get; private set; }
    

    public const int __ID__ = 1203476944;
    /// <summary>
    /// Returns the __ID__ constant.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty body: the tables dictionary is not read and nothing is linked.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty body: the class has no localization-key property, so the translator is never called.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Fourteen fields, each followed by a comma, so the result ends with ",}". With
        // RobotAcceptProb 0.5 the text starts "{ RobotAcceptProb:0.5,". Float-to-string conversion
        // follows the current culture, so in some locales it prints "0,5".
        return "{ "
        + "RobotAcceptProb:" + RobotAcceptProb + ","
        + "RobotAcceptTime:" + Bright.Common.StringUtil.CollectionToString(RobotAcceptTime) + ","
        + "RobotAgreeTime:" + Bright.Common.StringUtil.CollectionToString(RobotAgreeTime) + ","
        + "RobotPointsMultiple:" + RobotPointsMultiple + ","
        + "MatchAgreeTime:" + MatchAgreeTime + ","
        + "FriendRecommendParam1:" + Bright.Common.StringUtil.CollectionToString(FriendRecommendParam1) + ","
        + "FriendRecommendParam2:" + Bright.Common.StringUtil.CollectionToString(FriendRecommendParam2) + ","
        + "FriendRecommendListRefreshTime:" + FriendRecommendListRefreshTime + ","
        + "RobotRecommendTriggerCount:" + RobotRecommendTriggerCount + ","
        + "RobotRecommendCount:" + RobotRecommendCount + ","
        + "RobotDailyActiveTimeWindow:" + Bright.Common.StringUtil.CollectionToString(RobotDailyActiveTimeWindow) + ","
        + "RobotSingleAddPointsTimeWindow:" + Bright.Common.StringUtil.CollectionToString(RobotSingleAddPointsTimeWindow) + ","
        + "RobotSingleAddPointsOperations:" + Bright.Common.StringUtil.CollectionToString(RobotSingleAddPointsOperations) + ","
        + "RobotMaxActivationCountPer24h:" + RobotMaxActivationCountPer24h + ","
        + "}";
    }
}

}
