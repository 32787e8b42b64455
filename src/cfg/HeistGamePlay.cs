/*
 * Reads one heist gameplay row from a JSON object: three integer fields and an integer list,
 * Sequence. Each value is checked for type before it is read. The first failed check throws
 * SerializationException, so no partly filled row is ever returned.
 */
namespace cfg
{
/// <summary>
/// One HeistGamePlay row (抢劫玩法), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class HeistGamePlay :  Bright.Config.BeanBase 
{
    public HeistGamePlay(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];
        { var __json0 = _json["Sequence"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Sequence = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; Sequence.Add(__v0); } }
    }

    public static HeistGamePlay DeserializeHeistGamePlay(SimpleJSON.JSONNode _json)
    {
        return new HeistGamePlay(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public int Weight { get; private set; }
    /// <summary>
    /// Sequence is created with its capacity set to the array's length and filled in array order.
    /// An empty array gives an empty list, while a value that is not an array, or any element that
    /// is not a number, throws.
    /// </summary>
    public System.Collections.Generic.List<int> Sequence { get; private set; }

    public const int __ID__ = 412657825;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    /// <summary>
    /// Lists are formatted through Bright's CollectionToString, and the other fields are
    /// concatenated directly.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Weight:" + Weight + ","
        + "Sequence:" + Bright.Common.StringUtil.CollectionToString(Sequence) + ","
        + "}";
    }
}

}
