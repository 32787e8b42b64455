/*
 * Holds the A/B test variant selected by the "$type" name "ABTestEventID": an old integer ID
 * paired with a new one. The JSON constructor lets the hub store the node, then checks OldID and
 * NewID in that order. A non-number in either throws SerializationException before this class's
 * own json field is set. Resolve and TranslateText add nothing to the hub's empty defaults.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestEventID :  cfg.ABTestHub 
{
    public SimpleJSON.JSONNode json;

    public ABTestEventID(SimpleJSON.JSONNode _json) 
    : base(_json) 
    {
        { if(!_json["OldID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  OldID = (int)_json["OldID"]; }
        { if(!_json["NewID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  NewID = (int)_json["NewID"]; }
        json= _json;
    }


    /// <summary>
    /// Calls the parameterless hub constructor, so both json fields stay null here.
    /// </summary>
    public ABTestEventID(int OldID, int NewID ) : base() 
    {
        this.OldID = OldID;
        this.NewID = NewID;
    }

    public static ABTestEventID DeserializeABTestEventID(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestEventID(_json);
    }

    public int OldID { get; private set; }
    public int NewID { get; private set; }

    public const int __ID__ = -2063034014;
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
