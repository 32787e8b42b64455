/*
 * Parses one row with an integer ID and an integer list BottleLsit from a SimpleJSON node, or
 * takes both values directly. A wrong node type throws
 * Bright.Serialization.SerializationException.
 */
namespace cfg
{
/// <summary>
///源石瓶召唤权重表
/// </summary>
public sealed class EventPotionBottle :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public EventPotionBottle(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { var __json0 = _json["BottleLsit"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } BottleLsit = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  BottleLsit.Add(__v0); }   }
        json = _json;
    }

    /// <summary>
    /// Stores the list by reference, without checks.
    /// </summary>
    public EventPotionBottle(int ID, System.Collections.Generic.List<int> BottleLsit ) 
    {
        this.ID = ID;
        this.BottleLsit = BottleLsit;
    }

    public static EventPotionBottle DeserializeEventPotionBottle(SimpleJSON.JSONNode _json)
    {
        return new EventPotionBottle(_json);
    }

    /// <summary>
    ///分区id
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    ///每点召唤权重长度分区源石瓶数量权重
    /// </summary>
    public System.Collections.Generic.List<int> BottleLsit { get; private set; }
    public const int __ID__ = -3537709;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Example: ID 2 gives "{ ID:2,BottleLsit:" followed by the list's CollectionToString text
        // and ",}".
        return "{ "
        + "ID:" + ID + ","
        + "BottleLsit:" + Bright.Common.StringUtil.CollectionToString(BottleLsit) + ","
        + "}";
    }
}
}
