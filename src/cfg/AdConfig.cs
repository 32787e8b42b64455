/*
 * Holds an ID and three integer settings: Interval, Reward and VipFree. The JSON constructor
 * checks each key in that order and throws SerializationException at the first non-number. The
 * value constructor sets them without checks and leaves json null. No field links to another table
 * or holds translated text, so Resolve and TranslateText are empty.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class AdConfig :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public AdConfig(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Interval"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  Interval = (int)_json["Interval"]; }
        { if(!_json["Reward"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"]; }
        { if(!_json["VipFree"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  VipFree = (int)_json["VipFree"]; }
        // Set only after all four checks pass.
        json= _json;
    }


    public AdConfig(int ID, int Interval, int Reward, int VipFree ) 
    {
        this.ID = ID;
        this.Interval = Interval;
        this.Reward = Reward;
        this.VipFree = VipFree;
    }

    /// <summary>
    /// Static factory with the same checks as the JSON constructor.
    /// </summary>
    public static AdConfig DeserializeAdConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.AdConfig(_json);
    }

    public int ID { get; private set; }
    public int Interval { get; private set; }
    public int Reward { get; private set; }
    public int VipFree { get; private set; }

    public const int __ID__ = -2101347995;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Each field prints as Name:value followed by a comma, the last one included, e.g. {
    /// ID:1,Interval:30,Reward:5,VipFree:0,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Interval:" + Interval + ","
        + "Reward:" + Reward + ","
        + "VipFree:" + VipFree + ","
        + "}";
    }
}
}
