/*
 * Pairs a map id with two lists of integer ids, one named for fish and one for drops, read from a
 * SimpleJSON object. Both lists must be arrays whose every element is a number, or a
 * SerializationException is thrown. The ids stay raw integers: Resolve does nothing, so none is
 * looked up in another table, and TranslateText has no text to change.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class MapFishList :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public MapFishList(SimpleJSON.JSONNode _json) 
    {
        // The map id must be a JSON number; it is stored as an int without any lookup.
        if (!_json["MapID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MapID = (int)_json["MapID"];
        { if(!_json["FishIDList"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishIDList = new System.Collections.Generic.List<int>(_json["FishIDList"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishIDList"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  FishIDList.Add(__v); }   }
        { if(!_json["DropIDList"].IsArray) { throw new Bright.Serialization.SerializationException(); } DropIDList = new System.Collections.Generic.List<int>(_json["DropIDList"].Count); foreach(SimpleJSON.JSONNode __e in _json["DropIDList"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  DropIDList.Add(__v); }   }
       json = _json;
    }

    /// <summary>
    /// Keeps both list references as given, so the caller's later changes show through. json stays
    /// null.
    /// </summary>
    public MapFishList(int MapID, List<int> FishIDList, List<int> DropIDList ) 
    {
        this.MapID = MapID;
        this.FishIDList = FishIDList;
        this.DropIDList = DropIDList;
    }

    public static MapFishList DeserializeMapFishList(SimpleJSON.JSONNode _json)
    {
        return new cfg.MapFishList(_json);
    }

    public int MapID { get; private set; }
    /// <summary>
    /// FishIDList and DropIDList are independent. Their lengths are not compared, and duplicate ids
    /// are kept in their JSON order.
    /// </summary>
    public System.Collections.Generic.List<int> FishIDList { get; private set; }
    public System.Collections.Generic.List<int> DropIDList { get; private set; }
    public const int __ID__ = 447333490;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints the map id, then each list through CollectionToString, with a comma after every
        // field, e.g. "{ MapID:2,FishIDList:...,DropIDList:...,}".
        return "{ "
        + "MapID:" + MapID + ","
        + "FishIDList:" + Bright.Common.StringUtil.CollectionToString(FishIDList) + ","
        + "DropIDList:" + Bright.Common.StringUtil.CollectionToString(DropIDList) + ","
        + "}";
    }
}
}
