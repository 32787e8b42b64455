/*
 * Reads one heist sequence row from JSON: an integer ID, an integer list ItemList, and four
 * integer counts and weights. Fields are checked in the order written, so a bad row throws at its
 * first mismatched field. ItemList must be an array in which every element is a number.
 */
namespace cfg
{
/// <summary>
/// One HeistSequence row (抢劫序列), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class HeistSequence :  Bright.Config.BeanBase 
{
    public HeistSequence(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        { var __json0 = _json["ItemList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ItemList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; ItemList.Add(__v0); } }
        if(!_json["SpecialItemCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpecialItemCount = (int)_json["SpecialItemCount"];
        if(!_json["DrawCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DrawCount = (int)_json["DrawCount"];
        if(!_json["FinalReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FinalReward = (int)_json["FinalReward"];
        if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];
    }

    public static HeistSequence DeserializeHeistSequence(SimpleJSON.JSONNode _json)
    {
        return new HeistSequence(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// ItemList is a new list sized to the array and filled in the array's order. An empty array is
    /// accepted and gives an empty list.
    /// </summary>
    public System.Collections.Generic.List<int> ItemList { get; private set; }
    public int SpecialItemCount { get; private set; }
    public int DrawCount { get; private set; }
    public int FinalReward { get; private set; }
    /// <summary>
    /// 随机权重
    /// </summary>
    public int Weight { get; private set; }

    public const int __ID__ = 1336687716;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolve and TranslateText are empty, so a table-level loop over these rows changes nothing
    /// in them.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    public override string ToString()
    {
        // Lists go through CollectionToString and the scalar fields are appended directly, each
        // followed by a comma.
        return "{ "
        + "ID:" + ID + ","
        + "ItemList:" + Bright.Common.StringUtil.CollectionToString(ItemList) + ","
        + "SpecialItemCount:" + SpecialItemCount + ","
        + "DrawCount:" + DrawCount + ","
        + "FinalReward:" + FinalReward + ","
        + "Weight:" + Weight + ","
        + "}";
    }
}

}
