/*
 * Holds one trigger-pack row: numeric type, bonus and limit fields, a nested time definition, a
 * condition enum with string parameters, and a list of integer lists. The JSON constructor
 * validates and converts each field in turn. Resolve and TranslateText reach only the nested time
 * definition, since no other field is a bean with its own passes.
 */
namespace cfg {
public sealed class TriggerPackManager :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Fields are read in order, and the first type mismatch throws SerializationException.
    /// TimeDefinition must be a JSON object and is built by
    /// FishingEventType.DeserializeFishingEventType. Condition must be a number, which is read as
    /// an int and cast to ConditionType. Param must be an array of strings only.
    /// </summary>
    public TriggerPackManager(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["PackType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackType = (int)_json["PackType"]; }
        { if(!_json["PackSubType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackSubType = (int)_json["PackSubType"]; }
        { if(!_json["TimeDefinition"].IsObject) { throw new Bright.Serialization.SerializationException(); }  TimeDefinition = FishingEventType.DeserializeFishingEventType(_json["TimeDefinition"]);  }
        { if(!_json["VIPBonus"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VIPBonus = (int)_json["VIPBonus"]; }
        { if(!_json["MaxTrigger"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxTrigger = (int)_json["MaxTrigger"]; }
        { if(!_json["Condition"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Condition = (cfg.ConditionType)_json["Condition"].AsInt; }
        { var _json1 = _json["Param"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } Param = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v; if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); } __v = (string)__e; Param.Add(__v); }   }
        { var _json1 = _json["VIPPackList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } VIPPackList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { if(!__e.IsArray) { throw new Bright.Serialization.SerializationException(); } System.Collections.Generic.List<int> __v; { var _json2 = __e as SimpleJSON.JSONArray; __v = new System.Collections.Generic.List<int>(_json2.Count); foreach(SimpleJSON.JSONNode __e2 in _json2.Children) { int __v2; if(!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v2 = (int)__e2; __v.Add(__v2); } } VIPPackList.Add(__v); }   }
        
        // The parameter constructor does not set this field, so it is null for rows built that
        // way.
        json = _json;
    }

    /// <summary>
    /// Assigns every value as given, skipping the JSON path's type checks; TimeDefinition and the
    /// lists are stored by reference.
    /// </summary>
    public TriggerPackManager(int ID, int PackType, int PackSubType, cfg.FishingEventType TimeDefinition, int VIPBonus, int MaxTrigger, cfg.ConditionType Condition, System.Collections.Generic.List<string> Param, System.Collections.Generic.List<System.Collections.Generic.List<int>> VIPPackList ) 
    {
        this.ID = ID;
        this.PackType = PackType;
        this.PackSubType = PackSubType;
        this.TimeDefinition = TimeDefinition;
        this.VIPBonus = VIPBonus;
        this.MaxTrigger = MaxTrigger;
        this.Condition = Condition;
        this.Param = Param;
        this.VIPPackList = VIPPackList;
    }

    public static TriggerPackManager DeserializeTriggerPackManager(SimpleJSON.JSONNode _json)
    {
        return new cfg.TriggerPackManager(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// PackType
    /// </summary>
    public int PackType { get; private set; }
    public int PackSubType { get; private set; }
    /// <summary>
    /// 活动时间定义
    /// </summary>
    public FishingEventType TimeDefinition { get; private set; }
    /// <summary>
    /// VIPbonus
    /// </summary>
    public int VIPBonus { get; private set; }
    public int MaxTrigger { get; private set; }
    /// <summary>
    /// Condition
    /// </summary>
    public cfg.ConditionType Condition { get; private set; }
    /// <summary>
    /// Param
    /// </summary>
    public System.Collections.Generic.List<string> Param { get; private set; }
    /// <summary>
    /// Each element must itself be an array of numbers. For example, [[1,2],[3]] becomes two inner
    /// lists of lengths 2 and 1, while [1,[2]] throws at the first element because it is not an
    /// array.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> VIPPackList { get; private set; }
    public const int __ID__ = -326487396;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // The null-conditional call skips a null TimeDefinition, which the parameter constructor
        // allows, instead of throwing.
        this.TimeDefinition?.Resolve(_tables);
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Only the nested time definition can carry text to translate here; the numeric, enum and
        // string-list fields pass through untouched.
        this.TimeDefinition?.TranslateText(translator);
    }

    public override string ToString()
    {
        // TimeDefinition and Condition print through their own ToString; the two lists go through
        // CollectionToString, and each field ends with a comma.
        return "{ "
        + "ID:" + ID + ","
        + "PackType:" + PackType + ","
        + "PackSubType:" + PackSubType + ","
        + "TimeDefinition:" + TimeDefinition + ","
        + "VIPBonus:" + VIPBonus + ","
        + "MaxTrigger:" + MaxTrigger + ","
        + "Condition:" + Condition + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "VIPPackList:" + Bright.Common.StringUtil.CollectionToString(VIPPackList) + ","
        + "}";
    }
}
}
