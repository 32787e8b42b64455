/*
 * Holds one weighted group of unit IDs: an ID, a float weight and a list of integers. An instance
 * is either read from JSON with a JSON-kind check on each value or built directly from arguments.
 * Resolve and TranslateText are empty, since there is nothing to link or translate.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class ConstructionBasicUnits :  Bright.Config.BeanBase 
{
    /// <summary>
    /// UnitList is read last, in array order into a list pre-sized to the count. An empty array
    /// gives an empty list, and a non-numeric element throws SerializationException.
    /// </summary>
    public ConstructionBasicUnits(JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); } ID = (int)_json["ID"];
        // Only the JSON kind is checked, so zero or negative weights are accepted and narrowed to
        // float.
        if(!_json["Weight"].IsNumber) { throw new SerializationException(); } Weight = (float)_json["Weight"];
        {if(!_json["UnitList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["UnitList"]; UnitList = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;     UnitList.Add(__v0); }   }
          json = _json;
    }

    /// <summary>
    /// Stores the values unchecked and keeps the UnitList reference as passed; json stays null.
    /// </summary>
    public ConstructionBasicUnits(int ID, float Weight, System.Collections.Generic.List<int> UnitList ) 
    {
        this.ID = ID;
        this.Weight = Weight;
        this.UnitList = UnitList;
    }

    public static ConstructionBasicUnits DeserializeConstructionBasicUnits(JSONNode _json)
    {
        return new cfg.ConstructionBasicUnits(_json);
    }

    public int ID { get; private set; }

    public float Weight { get; private set; }

    public System.Collections.Generic.List<int> UnitList { get; private set; }
    
    public JSONNode json;

    public const int __ID__ = 460752818;

    public override int GetTypeId() => __ID__;

    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints ID, Weight and the list, the list through the shared collection helper.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Weight:" + Weight + ","
        + "UnitList:" + Bright.Common.StringUtil.CollectionToString(UnitList) + ","
        + "}";
    }
}

}
