/*
 * Stores a single integer NoFail as the A/B test variant selected by the "$type" name
 * "ABTestNoFail". Built from JSON, it requires NoFail to be a number and throws
 * SerializationException otherwise. Built from a value, it skips all checks and leaves both json
 * fields null. Its Resolve and TranslateText just call the hub's empty bases.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestNoFail :  cfg.ABTestHub 
{
    public SimpleJSON.JSONNode json;

    public ABTestNoFail(SimpleJSON.JSONNode _json) 
    : base(_json) 
    {
        { if(!_json["NoFail"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  NoFail = (int)_json["NoFail"]; }
        json= _json;
    }


    public ABTestNoFail(int NoFail ) : base() 
    {
        this.NoFail = NoFail;
    }

    public static ABTestNoFail DeserializeABTestNoFail(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestNoFail(_json);
    }

    public int NoFail { get; private set; }

    public const int __ID__ = 737901234;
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
        + "NoFail:" + NoFail + ","
        + "}";
    }
}
}
