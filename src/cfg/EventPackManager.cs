/*
 * Turns one JSON object into a pack record whose properties have private setters, either by
 * reading and type-checking each field in a fixed order or from values passed in directly. The
 * JSON constructor checks each field's JSON kind before converting it and throws
 * SerializationException at the first mismatch, so no half-filled instance reaches the caller.
 * DeserializeEventPackManager only forwards to that constructor. ToString joins all nine
 * properties into one line, and GetTypeId returns a fixed constant.
 */
namespace cfg
{
/// <summary>
/// 捆绑包
/// </summary>
public sealed class EventPackManager :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the node the object was read from, assigned only after every field has parsed; the
    /// field-wise constructor leaves it null.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// ID, PackType and MaxCount must be JSON numbers, Panel and Icon must be strings, and the
    /// three milestone keys must be arrays of numbers. IsNumber accepts any JSON number, so the
    /// check alone does not ensure a whole number before the int cast. Lists are pre-sized from the
    /// array count, and an empty array yields an empty list. VIPPackList must be an array of
    /// arrays: [[1,2],[3]] becomes two inner lists of two and one element, while [1,[2]] throws
    /// because 1 is not an array.
    /// </summary>
    public EventPackManager(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];   }
        { if(!_json["PackType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackType = (int)_json["PackType"];   }
        { if(!_json["MaxCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxCount = (int)_json["MaxCount"];   }
        { var _json1 = _json["MilestoneItem"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } MilestoneItem = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; MilestoneItem.Add(__v); }   }
        { if(!_json["Panel"].IsString) { throw new Bright.Serialization.SerializationException(); }  Panel = (string)_json["Panel"];   }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];   }
        { var _json1 = _json["MilestoneList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } MilestoneList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; MilestoneList.Add(__v); }   }
        { var _json1 = _json["MilestoneReward"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } MilestoneReward = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; MilestoneReward.Add(__v); }   }
        { var _json1 = _json["VIPPackList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } VIPPackList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<int> __v; { if(!__e.IsArray) { throw new Bright.Serialization.SerializationException(); } var _json3 = __e; __v = new System.Collections.Generic.List<int>(_json3.Count); foreach(SimpleJSON.JSONNode __e2 in _json3.Children) { int __v2; if(!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v2 = (int)__e2; __v.Add(__v2); } }VIPPackList.Add(__v); }   }
   // Stored last, so the node is kept only when every check above has passed.
   json = _json;

    }

    /// <summary>
    /// Builds the record without JSON or any type checks. The lists are stored as the given
    /// instances, not copies, so later changes made by the caller show through here, and the json
    /// field stays null.
    /// </summary>
    public EventPackManager(int ID, int PackType, int MaxCount, System.Collections.Generic.List<int> MilestoneItem, string Panel, string Icon, System.Collections.Generic.List<int> MilestoneList, System.Collections.Generic.List<int> MilestoneReward, System.Collections.Generic.List<System.Collections.Generic.List<int>> VIPPackList ) 
    {
        this.ID = ID;
        this.PackType = PackType;
        this.MaxCount = MaxCount;
        this.MilestoneItem = MilestoneItem;
        this.Panel = Panel;
        this.Icon = Icon;
        this.MilestoneList = MilestoneList;
        this.MilestoneReward = MilestoneReward;
        this.VIPPackList = VIPPackList;
    }

    /// <summary>
    /// Static entry point that just runs the JSON constructor, so it throws the same
    /// SerializationException on bad input.
    /// </summary>
    public static EventPackManager DeserializeEventPackManager(SimpleJSON.JSONNode _json)
    {
        return new EventPackManager(_json);
    }

    /// <summary>
    /// 捆绑包ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 捆绑包类型
    /// </summary>
    public int PackType { get; private set; }
    /// <summary>
    /// 最大购买数
    /// </summary>
    public int MaxCount { get; private set; }
    /// <summary>
    /// 购买的物品id
    /// </summary>
    public System.Collections.Generic.List<int> MilestoneItem { get; private set; }
    /// <summary>
    /// 打开界面ID
    /// </summary>
    public string Panel { get; private set; }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; private set; }
    public System.Collections.Generic.List<int> MilestoneList { get; private set; }
    public System.Collections.Generic.List<int> MilestoneReward { get; private set; }
    /// <summary>
    /// Each inner list comes from its own nested JSON array, so inner lists may differ in length.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> VIPPackList { get; private set; }
    

    public const int __ID__ = -1163780998;
    /// <summary>
    /// Returns the fixed __ID__ value of this type.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Has an empty body, so the tables dictionary is not read and nothing changes.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty body: the class has no localization-key property, and the translator is never called.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Every field, the last one included, is followed by a comma. With ID 1 and PackType 2 the
        // text begins "{ ID:1,PackType:2," and ends ",}". Lists go through CollectionToString, and
        // a null string appears as nothing.
        return "{ "
        + "ID:" + ID + ","
        + "PackType:" + PackType + ","
        + "MaxCount:" + MaxCount + ","
        + "MilestoneItem:" + Bright.Common.StringUtil.CollectionToString(MilestoneItem) + ","
        + "Panel:" + Panel + ","
        + "Icon:" + Icon + ","
        + "MilestoneList:" + Bright.Common.StringUtil.CollectionToString(MilestoneList) + ","
        + "MilestoneReward:" + Bright.Common.StringUtil.CollectionToString(MilestoneReward) + ","
        + "VIPPackList:" + Bright.Common.StringUtil.CollectionToString(VIPPackList) + ","
        + "}";
    }
}

}
