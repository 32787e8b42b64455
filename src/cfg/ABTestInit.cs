/*
 * Pairs an integer ID with an A/B test type name read as a string. The JSON constructor checks
 * that ID is a number and ABTestType is a string, throws SerializationException on either
 * mismatch, and only then keeps the node. Neither field is resolved or translated, so Resolve and
 * TranslateText are empty.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestInit :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public ABTestInit(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["ABTestType"].IsString) { throw new  Bright.Serialization.SerializationException(); }  ABTestType = (string)_json["ABTestType"]; }
        json= _json;
    }


    /// <summary>
    /// Builds from values without any checks; json stays null.
    /// </summary>
    public ABTestInit(int ID, string ABTestType ) 
    {
        this.ID = ID;
        this.ABTestType = ABTestType;
    }

    public static ABTestInit DeserializeABTestInit(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestInit(_json);
    }

    public int ID { get; private set; }
    public string ABTestType { get; private set; }

    public const int __ID__ = -3850237;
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
        + "ID:" + ID + ","
        + "ABTestType:" + ABTestType + ","
        + "}";
    }
}
}
