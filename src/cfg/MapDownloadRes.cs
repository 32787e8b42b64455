/*
 * Describes what to download for one map: its integer MapID, a label, a fishing resource pack name
 * and a list of fish resource names. The JSON constructor checks each key's kind, and that every
 * FishRes element is a string, throwing a SerializationException otherwise. The factory and the
 * field-wise constructor give the same shape with or without a source node. Resolve and
 * TranslateText are empty.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class MapDownloadRes :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public MapDownloadRes(SimpleJSON.JSONNode _json) 
    {
        // MapID is kept as a plain integer and is not looked up in any table by Resolve.
        if (!_json["MapID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MapID = (int)_json["MapID"];
        if (!_json["Label"].IsString) { throw new Bright.Serialization.SerializationException(); }  Label = _json["Label"];
        if (!_json["FishingResPack"].IsString) { throw new Bright.Serialization.SerializationException(); }  FishingResPack = _json["FishingResPack"];
        { if(!_json["FishRes"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishRes = new System.Collections.Generic.List<string>(_json["FishRes"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishRes"].Children) { if (!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  string __v;  __v = __e;  FishRes.Add(__v); }   }
       json = _json;
    }

    /// <summary>
    /// Stores the FishRes reference as given and leaves json null.
    /// </summary>
    public MapDownloadRes(int MapID, string Label, string FishingResPack, List<string> FishRes ) 
    {
        this.MapID = MapID;
        this.Label = Label;
        this.FishingResPack = FishingResPack;
        this.FishRes = FishRes;
    }

    public static MapDownloadRes DeserializeMapDownloadRes(SimpleJSON.JSONNode _json)
    {
        return new cfg.MapDownloadRes(_json);
    }

    public int MapID { get; private set; }
    public string Label { get; private set; }
    public string FishingResPack { get; private set; }
    /// <summary>
    /// An empty JSON array yields an empty list. A non-array value, including a missing key, throws
    /// instead.
    /// </summary>
    public System.Collections.Generic.List<string> FishRes { get; private set; }
    public const int __ID__ = -934516708;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Output takes the form "{ MapID:1,Label:a,FishingResPack:b,FishRes:...,}", with a comma
        // after every field.
        return "{ "
        + "MapID:" + MapID + ","
        + "Label:" + Label + ","
        + "FishingResPack:" + FishingResPack + ","
        + "FishRes:" + Bright.Common.StringUtil.CollectionToString(FishRes) + ","
        + "}";
    }
}
}
