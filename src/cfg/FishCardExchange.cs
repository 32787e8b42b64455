/*
 * Holds one row pairing a card quality with a DropID. Both are read from JSON and must be numbers,
 * otherwise SerializationException is thrown. The value constructor assigns the pair without
 * checks, and nothing is linked or translated.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class FishCardExchange : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -2134431765;

    public FishCardExchange(SimpleJSON.JSONNode _json)
    {
        { if(!_json["Quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_json["Quality"]; }
        { if(!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = (int)_json["DropID"]; }
        json = _json;
    }

    public FishCardExchange(int Quality, int DropID ) 
    {
        this.Quality = Quality;
        this.DropID = DropID;
        
    }

    public static FishCardExchange DeserializeFishCardExchange(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishCardExchange(_json);
    }

    /// <summary>
    /// 卡片品质ID
    /// </summary>
    public int Quality { get; private set; }
    /// <summary>
    /// 道具掉落表ID
    /// </summary>
    public int DropID { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Every field ends with a comma; for example, Quality 2 and DropID 7 give "{
        // Quality:2,DropID:7,}".
        return "{ "
        + "Quality:" + Quality + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
