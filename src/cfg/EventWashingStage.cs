/*
 * Holds one configuration row with an ID, a list of integer step references, a token value and a
 * localized name. The JSON constructor validates each field and throws SerializationException on
 * the first bad one. TranslateText later replaces the name text with the translator's result,
 * looked up by the stored key.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class EventWashingStage : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1457998709;

    /// <summary>
    /// Name comes from a nested object whose key and text must both be strings, and the key is
    /// checked and stored before the text. For example, {"key":"k","text":"Wash"} sets
    /// Name_l10n_key to k and Name to Wash.
    /// </summary>
    public EventWashingStage(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { var _json0 = _json["StepList"]; if(!_json0.IsArray) { throw new SerializationException(); } StepList = new System.Collections.Generic.List<int>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { int __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  StepList.Add(__v0); }   }
        { if(!_json["TokenValue"].IsNumber) { throw new SerializationException(); }  TokenValue = (int)_json["TokenValue"]; }
        { if(!_json["Name"]["key"].IsString) { throw new SerializationException(); } Name_l10n_key = _json["Name"]["key"]; if(!_json["Name"]["text"].IsString) { throw new SerializationException(); }  Name = _json["Name"]["text"]; }
        json = _json;
    }

    public EventWashingStage(int ID, System.Collections.Generic.List<int> StepList, int TokenValue, string Name ) 
    {
        this.ID = ID;
        this.StepList = StepList;
        this.TokenValue = TokenValue;
        this.Name = Name;
        
    }

    public static EventWashingStage DeserializeEventWashingStage(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventWashingStage(_json);
    }

    /// <summary>
    /// 配置文件ID
    /// </summary>
    public int ID { get; private set; }
    public System.Collections.Generic.List<int> StepList { get; private set; }
    public int TokenValue { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// Get-only, so its value is fixed once the JSON constructor assigns it.
    /// </summary>
    public string Name_l10n_key { get; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator receives the key first and the current text second, and its return
        // replaces Name. Calling this twice therefore passes the already translated text as the
        // second argument.
        Name = translator(Name_l10n_key, Name);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "StepList:" + StringUtil.CollectionToString(StepList) + ","
        + "TokenValue:" + TokenValue + ","
        + "Name:" + Name + ","
        + "}";
    }
}
}
