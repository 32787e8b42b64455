/*
 * Holds the A/B test variant named "ABTestMapID", a pair of old and new integer IDs. The JSON path
 * runs the hub constructor to store the node, then requires both keys to be numbers and throws
 * SerializationException otherwise. Its overrides of Resolve and TranslateText just call the hub's
 * empty versions.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestMapID :  cfg.ABTestHub 
{
    public SimpleJSON.JSONNode json;

    public ABTestMapID(SimpleJSON.JSONNode _json) 
    : base(_json) 
    {
        { if(!_json["OldID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  OldID = (int)_json["OldID"]; }
        { if(!_json["NewID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  NewID = (int)_json["NewID"]; }
        // Reached only after both numeric checks pass.
        json= _json;
    }


    public ABTestMapID(int OldID, int NewID ) : base() 
    {
        this.OldID = OldID;
        this.NewID = NewID;
    }

    public static ABTestMapID DeserializeABTestMapID(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestMapID(_json);
    }

    public int OldID { get; private set; }
    public int NewID { get; private set; }

    public const int __ID__ = -116045084;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "OldID:" + OldID + ","
        + "NewID:" + NewID + ","
        + "}";
    }
}
}
