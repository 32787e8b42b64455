/*
 * Parses one block row from a SimpleJSON node: an integer ID and Count, two string lists and an
 * integer ShadowLength. Keys are checked and converted in declaration order, and the first wrong
 * type throws Bright.Serialization.SerializationException, so the caller never receives a partial
 * object. The value constructor fills the same properties directly, and ToString lists them.
 */
namespace cfg
{
/// <summary>
///源石瓶数量分区
/// </summary>
public sealed class EventPotionBlock :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw source node; null when the value constructor is used.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public EventPotionBlock(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Count"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Count = (int)_json["Count"];  }
        { var __json0 = _json["ResourceList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ResourceList = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = __e0;  ResourceList.Add(__v0); }   }
        { var __json0 = _json["ResourceLightList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ResourceLightList = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = __e0;  ResourceLightList.Add(__v0); }   }
        { if(!_json["ShadowLength"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShadowLength = (int)_json["ShadowLength"];  }
        // Set only after every field above has been read.
        json = _json;
    }

    /// <summary>
    /// Stores arguments as given; lists are kept by reference.
    /// </summary>
    public EventPotionBlock(int ID, int Count, System.Collections.Generic.List<string> ResourceList, System.Collections.Generic.List<string> ResourceLightList, int ShadowLength ) 
    {
        this.ID = ID;
        this.Count = Count;
        this.ResourceList = ResourceList;
        this.ResourceLightList = ResourceLightList;
        this.ShadowLength = ShadowLength;
    }

    public static EventPotionBlock DeserializeEventPotionBlock(SimpleJSON.JSONNode _json)
    {
        return new EventPotionBlock(_json);
    }

    /// <summary>
    ///分区id
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    ///最大源石瓶数
    /// </summary>
    public int Count { get; private set; }
    /// <summary>
    ///源石瓶静态图
    /// </summary>
    public System.Collections.Generic.List<string> ResourceList { get; private set; }
    /// <summary>
    ///源石瓶光效静态图
    /// </summary>
    public System.Collections.Generic.List<string> ResourceLightList { get; private set; }
    /// <summary>
    /// Integer with no summary; any JSON number is accepted.
    /// </summary>
    public int ShadowLength { get; private set; }
    public const int __ID__ = 969622496;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints the two string lists through CollectionToString, and the integers as plain
        // numbers.
        return "{ "
        + "ID:" + ID + ","
        + "Count:" + Count + ","
        + "ResourceList:" + Bright.Common.StringUtil.CollectionToString(ResourceList) + ","
        + "ResourceLightList:" + Bright.Common.StringUtil.CollectionToString(ResourceLightList) + ","
        + "ShadowLength:" + ShadowLength + ","
        + "}";
    }
}
}
