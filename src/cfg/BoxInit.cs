/*
 * Reads a box id and a list of integer weights from a SimpleJSON node, or takes them as values.
 * The JSON path checks each field's type before converting it and throws a bare
 * SerializationException on the first mismatch, so no half-read object reaches the caller.
 */
namespace cfg
{
public sealed class BoxInit :  Bright.Config.BeanBase 
{
    public BoxInit(SimpleJSON.JSONNode _json)  
    {
        // DropChange, read on the next line, must be a JSON array whose every element is a number.
        // The list is sized to the array count, an empty array gives an empty list, and one
        // non-number element aborts the whole constructor.
        if(!_json["BoxID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  BoxID = (int)_json["BoxID"];
        { if(!_json["DropChange"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["DropChange"].AsArray; DropChange = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; DropChange.Add(__v0); }   }
        json = _json;
    }

    public BoxInit(int BoxID, System.Collections.Generic.List<int> DropChange ) 
    {
        this.BoxID = BoxID;
        this.DropChange = DropChange;
    }

    public static BoxInit DeserializeBoxInit(SimpleJSON.JSONNode _json)
    {
        return new cfg.BoxInit(_json);
    }

    /// <summary>
    /// 宝箱ID
    /// </summary>
    public int BoxID { get; private set; }
    /// <summary>
    /// 全部道具掉落权重
    /// </summary>
    public System.Collections.Generic.List<int> DropChange { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 1736642907;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "BoxID:" + BoxID + ","
        + "DropChange:" + Bright.Common.StringUtil.CollectionToString(DropChange) + ","
        + "}";
    }
}
}
