/*
 * Parses one rod level-up record: an ID, a maximum level and three integer lists, one of them
 * nested. Each value is type-checked as it is read, and the first mismatch throws
 * SerializationException. The record holds data only, since Resolve and TranslateText leave it
 * unchanged.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;





namespace cfg
{
public sealed class RodLevelup :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Millestones and LevelupConsume must be flat arrays of numbers. LevelupBasicStats must be an
    /// array of arrays, so [[1,2],[3]] gives two inner lists of lengths 2 and 1, while [[1],2]
    /// throws on the 2. Lists keep their JSON order, and an empty array gives an empty list.
    /// </summary>
    public RodLevelup(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["MaxLevel"].IsNumber) { throw new SerializationException(); }  MaxLevel = (int)_json["MaxLevel"]; }
        { var _json1 = _json["Millestones"]; if(!_json1.IsArray) { throw new SerializationException(); } Millestones = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  Millestones.Add(__v); }   }
        { var _json1 = _json["LevelupBasicStats"]; if(!_json1.IsArray) { throw new SerializationException(); } LevelupBasicStats = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<int> __v;  { var _json3 = __e; if(!_json3.IsArray) { throw new SerializationException(); } __v = new System.Collections.Generic.List<int>(_json3.Count); foreach(SimpleJSON.JSONNode __e3 in _json3.Children) { int __v3;  { if(!__e3.IsNumber) { throw new SerializationException(); }  __v3 = (int)__e3; }  __v.Add(__v3); }   }  LevelupBasicStats.Add(__v); }   }
        { var _json1 = _json["LevelupConsume"]; if(!_json1.IsArray) { throw new SerializationException(); } LevelupConsume = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  LevelupConsume.Add(__v); }   }
    json = _json;
    }

    /// <summary>
    /// Stores the given lists by reference without validation, and json stays null.
    /// </summary>
    public RodLevelup(int ID, int MaxLevel, System.Collections.Generic.List<int> Millestones, System.Collections.Generic.List<System.Collections.Generic.List<int>> LevelupBasicStats, System.Collections.Generic.List<int> LevelupConsume ) 
    {
        this.ID = ID;
        this.MaxLevel = MaxLevel;
        this.Millestones = Millestones;
        this.LevelupBasicStats = LevelupBasicStats;
        this.LevelupConsume = LevelupConsume;
    }

    public static RodLevelup DeserializeRodLevelup(JSONNode _json)
    {
        return new cfg.RodLevelup(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// Stored as read; nothing here compares it with the lengths of the three lists.
    /// </summary>
    public int MaxLevel { get; private set; }
    public System.Collections.Generic.List<int> Millestones { get; private set; }
    /// <summary>
    /// Both the outer list and the inner lists are mutable List&lt;int&gt;. The private setter only
    /// blocks replacing the outer reference.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> LevelupBasicStats { get; private set; }
    public System.Collections.Generic.List<int> LevelupConsume { get; private set; }
    

    /// <summary>
    /// Constant returned by GetTypeId, distinct from the values of the other classes here.
    /// </summary>
    public const int __ID__ = -2071374472;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }
    
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The nested LevelupBasicStats is printed through CollectionToString, the same way as the
        // flat lists.
        return "{ "
        + "ID:" + ID + ","
        + "MaxLevel:" + MaxLevel + ","
        + "Millestones:" + Bright.Common.StringUtil.CollectionToString(Millestones) + ","
        + "LevelupBasicStats:" + Bright.Common.StringUtil.CollectionToString(LevelupBasicStats) + ","
        + "LevelupConsume:" + Bright.Common.StringUtil.CollectionToString(LevelupConsume) + ","
        + "}";
    }
}
}
