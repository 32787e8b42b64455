/*
 * Reads one entry of an integer ID, a name, a URL string and an integer reward from a SimpleJSON
 * object. It throws a SerializationException when any of the four has the wrong JSON kind.
 * DeserializeJoinUs and the field-wise constructor produce the same record from a node or from
 * plain values.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class JoinUs :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public JoinUs(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Name and Url are read as plain strings with no localization key. TranslateText below
        // therefore leaves them unchanged.
        if (!_json["Name"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = _json["Name"];
        if (!_json["Url"].IsString) { throw new Bright.Serialization.SerializationException(); }  Url = _json["Url"];
        if (!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"];
       json = _json;
    }

    /// <summary>
    /// Builds the record without a node, so the json field stays null.
    /// </summary>
    public JoinUs(int ID, string Name, string Url, int Reward ) 
    {
        this.ID = ID;
        this.Name = Name;
        this.Url = Url;
        this.Reward = Reward;
    }

    public static JoinUs DeserializeJoinUs(SimpleJSON.JSONNode _json)
    {
        return new cfg.JoinUs(_json);
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Url { get; private set; }
    public int Reward { get; private set; }
    public const int __ID__ = -2070662776;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints all four fields, each followed by a comma, e.g. "{ ID:1,Name:a,Url:b,Reward:5,}".
        return "{ "
        + "ID:" + ID + ","
        + "Name:" + Name + ","
        + "Url:" + Url + ","
        + "Reward:" + Reward + ","
        + "}";
    }
}
}
