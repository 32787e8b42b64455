/*
 * Maps an old pack ID to a new one as plain integers. Unlike the ID variants under ABTestHub, it
 * derives directly from BeanBase and is not reachable through DeserializeABTestHub, so it is read
 * with its own DeserializeABTestRodPack. OldPackID and NewPackID must both be JSON numbers or the
 * constructor throws SerializationException. Resolve and TranslateText are empty.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestRodPack :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public ABTestRodPack(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["OldPackID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  OldPackID = (int)_json["OldPackID"]; }
        { if(!_json["NewPackID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  NewPackID = (int)_json["NewPackID"]; }
        json= _json;
    }


    public ABTestRodPack(int OldPackID, int NewPackID ) 
    {
        this.OldPackID = OldPackID;
        this.NewPackID = NewPackID;
    }

    public static ABTestRodPack DeserializeABTestRodPack(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestRodPack(_json);
    }

    public int OldPackID { get; private set; }
    public int NewPackID { get; private set; }

    public const int __ID__ = 682340525;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "OldPackID:" + OldPackID + ","
        + "NewPackID:" + NewPackID + ","
        + "}";
    }
}
}
