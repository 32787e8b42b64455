/*
 * Holds one event definition read from JSON. It has numeric identifiers and types, an A/B flag, a
 * nested FishingEventType time definition, a condition-relation code, a list of EventCondition
 * objects and a face ID. The JSON constructor hands the nested object and each list element to
 * those types' static Deserialize methods. Their validation therefore runs inside this
 * constructor, and a failure there aborts this record too. Resolve and TranslateText walk the same
 * two children, TimeDefinition first and then the conditions in list order.
 */
namespace cfg;

public sealed class FishingEvent :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishingEvent(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if (!_json["SubType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SubType = (int)_json["SubType"];
        if (!_json["RedirectID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedirectID = (int)_json["RedirectID"];
        // Must be a JSON boolean. The next block requires TimeDefinition to be a JSON object
        // before it is deserialized.
        if (!_json["IsABTest"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  IsABTest = (bool)_json["IsABTest"];
        {var __json0 = _json["TimeDefinition"]; if(!__json0.IsObject) { throw new Bright.Serialization.SerializationException(); } TimeDefinition = cfg.FishingEventType.DeserializeFishingEventType(__json0); }
        // Kept as a raw int code, not an enum, so any number loads. The block after this line
        // requires ConditionList to be an array whose every element is an object.
        if (!_json["ConditionRelation"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ConditionRelation = (int)_json["ConditionRelation"];
        {if(!_json["ConditionList"].IsArray) { throw new Bright.Serialization.SerializationException(); } ConditionList = new System.Collections.Generic.List<EventCondition>(_json["ConditionList"].Count); foreach(SimpleJSON.JSONNode __e in _json["ConditionList"].Children) { if(!__e.IsObject) { throw new Bright.Serialization.SerializationException(); } EventCondition __v;__v = EventCondition.DeserializeEventCondition(__e);ConditionList.Add(__v); }}
        if (!_json["FaceID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FaceID = (int)_json["FaceID"];
        json = _json;
    }

    /// <summary>
    /// Takes the time definition and condition list by reference without validation.
    /// </summary>
    public FishingEvent(int ID, int Type, int SubType, int RedirectID, bool IsABTest, cfg.FishingEventType TimeDefinition, int ConditionRelation, System.Collections.Generic.List<cfg.EventCondition> ConditionList, int FaceID) 
    {
        this.ID = ID;
        this.Type = Type;
        this.SubType = SubType;
        this.RedirectID = RedirectID;
        this.IsABTest = IsABTest;
        this.TimeDefinition = TimeDefinition;
        this.ConditionRelation = ConditionRelation;
        this.ConditionList = ConditionList;
        this.FaceID = FaceID;
    }

    public static FishingEvent DeserializeFishingEvent(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishingEvent(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 活动类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 活动子类型
    /// </summary>
    public int SubType { get; private set; }
    /// <summary>
    /// 重定向ID（重定向ID与自身ID一样时为主活动）
    /// </summary>
    public int RedirectID { get; private set; }
    /// <summary>
    /// 是否为AB测试
    /// </summary>
    public bool IsABTest { get; private set; }
    /// <summary>
    /// 时间/时间区间/时间间隔
    /// </summary>
    public cfg.FishingEventType TimeDefinition { get; private set; }
    /// <summary>
    /// 条件关系
    /// </summary>
    public int ConditionRelation { get; private set; }
    /// <summary>
    /// 条件
    /// </summary>
    public System.Collections.Generic.List<cfg.EventCondition> ConditionList { get; private set; }
    /// <summary>
    /// 活动id对应的face
    /// </summary>
    public int FaceID { get; private set; }
    
    public const int __ID__ = 792394320;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // The null-conditional call skips a null TimeDefinition instead of throwing. The
        // conditions are then handled in order, with null entries skipped the same way.
        TimeDefinition?.Resolve(_tables);
        foreach(var _e in ConditionList) { _e?.Resolve(_tables); }
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Same order as Resolve: the time definition first, then each condition.
        TimeDefinition?.TranslateText(translator);
        foreach(var _e in ConditionList) { _e?.TranslateText(translator); }
    }

    public override string ToString()
    {
        // TimeDefinition is concatenated directly, so its own ToString supplies the text, and a
        // null one prints as empty.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "SubType:" + SubType + ","
        + "RedirectID:" + RedirectID + ","
        + "IsABTest:" + IsABTest + ","
        + "TimeDefinition:" + TimeDefinition + ","
        + "ConditionRelation:" + ConditionRelation + ","
        + "ConditionList:" + Bright.Common.StringUtil.CollectionToString(ConditionList) + ","
        + "FaceID:" + FaceID + ","
        + "}";
    }
}
