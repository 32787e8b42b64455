/*
 * Reads one ItemShow row: an integer Id, an integer list Count and a string list Fx. Both lists
 * must be JSON arrays whose elements have the right type, or the constructor throws
 * SerializationException.
 */
namespace cfg
{
/// <summary>
/// One ItemShow row (物品展示), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class ItemShow :  Bright.Config.BeanBase 
{
    public ItemShow(SimpleJSON.JSONNode _json)
    {
        // This row reads the key "Id", not the "ID" used by the other rows, so JSON that writes
        // "ID" here fails the number check.
        if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"];
        { var __json0 = _json["Count"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Count = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; Count.Add(__v0); } }
        { var __json0 = _json["Fx"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Fx = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0; if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0; Fx.Add(__v0); } }
    }

    public static ItemShow DeserializeItemShow(SimpleJSON.JSONNode _json)
    {
        return new ItemShow(_json);
    }

    /// <summary>
    /// Id is spelled differently from the other rows' ID, and code that reads this row must use
    /// this spelling.
    /// </summary>
    public int Id { get; private set; }
    /// <summary>
    /// Amount thresholds: an amount above Count[i] shows Fx[i + 1], one at or below all of them Fx[0]
    /// </summary>
    public System.Collections.Generic.List<int> Count { get; private set; }
    /// <summary>
    /// Fx holds strings in array order and is parsed after Count. Each list's length comes straight
    /// from its own JSON array.
    /// </summary>
    public System.Collections.Generic.List<string> Fx { get; private set; }

    public const int __ID__ = 1994128283;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    public override string ToString()
    {
        // Both lists are formatted through CollectionToString, each followed by a comma.
        return "{ "
        + "Id:" + Id + ","
        + "Count:" + Bright.Common.StringUtil.CollectionToString(Count) + ","
        + "Fx:" + Bright.Common.StringUtil.CollectionToString(Fx) + ","
        + "}";
    }
}

}
