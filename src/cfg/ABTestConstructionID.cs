/*
 * Holds one A/B test variant that maps an old integer ID to a new one. Built from JSON, it first
 * runs the ABTestHub constructor, which stores the node in the base's json field. It then requires
 * OldID and NewID to be numbers, throws SerializationException on the first that is not, and keeps
 * the node in its own json field. Resolve and TranslateText only call the hub's empty defaults.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestConstructionID :  cfg.ABTestHub 
{
    /// <summary>
    /// Declared with the same name as ABTestHub.json, so it hides that field; on the JSON path both
    /// hold the same node.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public ABTestConstructionID(SimpleJSON.JSONNode _json) 
    : base(_json) 
    {
        { if(!_json["OldID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  OldID = (int)_json["OldID"]; }
        { if(!_json["NewID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  NewID = (int)_json["NewID"]; }
        json= _json;
    }


    public ABTestConstructionID(int OldID, int NewID ) : base() 
    {
        this.OldID = OldID;
        this.NewID = NewID;
    }

    public static ABTestConstructionID DeserializeABTestConstructionID(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestConstructionID(_json);
    }

    public int OldID { get; private set; }
    public int NewID { get; private set; }

    public const int __ID__ = 1617440991;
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
