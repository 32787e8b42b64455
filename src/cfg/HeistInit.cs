/*
 * Reads one HeistInit row from a JSON object: an integer ID and Type and an integer list,
 * Sequence. Each value is checked for type before use, and any mismatch throws
 * SerializationException.
 */
namespace cfg
{
/// <summary>
/// One HeistInit row (抢劫初始), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class HeistInit :  Bright.Config.BeanBase 
{
    public HeistInit(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        { var __json0 = _json["Sequence"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Sequence = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; Sequence.Add(__v0); } }
    }

    public static HeistInit DeserializeHeistInit(SimpleJSON.JSONNode _json)
    {
        return new HeistInit(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    /// <summary>
    /// Sequence keeps the JSON array's element order. A single element that is not a number makes
    /// the whole row fail.
    /// </summary>
    public System.Collections.Generic.List<int> Sequence { get; private set; }

    public const int __ID__ = 1194719430;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolve and TranslateText are empty, so calling them leaves this row unchanged.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Sequence:" + Bright.Common.StringUtil.CollectionToString(Sequence) + ","
        + "}";
    }
}

}
