/*
 * Binds an integer ID to one ABTestHub payload read from the MapDataHub key. The JSON constructor
 * requires ID to be a number and MapDataHub to be an object, then lets
 * ABTestHub.DeserializeABTestHub choose the subclass by "$type". A wrong type or an unknown
 * "$type" throws SerializationException. Resolve and TranslateText pass straight through to that
 * payload.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestMapData :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public ABTestMapData(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["MapDataHub"].IsObject) { throw new  Bright.Serialization.SerializationException(); }  MapDataHub = cfg.ABTestHub.DeserializeABTestHub(_json["MapDataHub"]); }
        json= _json;
    }


    public ABTestMapData(int ID, cfg.ABTestHub MapDataHub ) 
    {
        this.ID = ID;
        this.MapDataHub = MapDataHub;
    }

    public static ABTestMapData DeserializeABTestMapData(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestMapData(_json);
    }

    public int ID { get; private set; }
    public cfg.ABTestHub MapDataHub { get; private set; }

    public const int __ID__ = 149706579;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Only MapDataHub receives the tables; ID needs nothing.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
        this.MapDataHub?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        this.MapDataHub?.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "MapDataHub:" + MapDataHub + ","
        + "}";
    }
}
}
