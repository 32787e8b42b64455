/*
 * Loads two float settings, CoreScratchPercent and TotalScratchPercent, from a SimpleJSON object
 * and throws SerializationException if either value is not a JSON number. Unlike the other records
 * it has no ID field; ToString prints both values.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventScratchConfig :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public EventScratchConfig(SimpleJSON.JSONNode _json) 
    {
        if(!_json["CoreScratchPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CoreScratchPercent = (float)_json["CoreScratchPercent"];
        // Each value is only type-checked: neither is limited to a range or compared with the
        // other, so a core value above the total, for example, loads without error.
        if(!_json["TotalScratchPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TotalScratchPercent = (float)_json["TotalScratchPercent"];
        json = _json;
    }

    public EventScratchConfig(float CoreScratchPercent, float TotalScratchPercent ) {
        this.CoreScratchPercent = CoreScratchPercent;
        this.TotalScratchPercent = TotalScratchPercent;
    }

    public static EventScratchConfig DeserializeEventScratchConfig(SimpleJSON.JSONNode _json)
    {
        return new EventScratchConfig(_json);
    }

    public float CoreScratchPercent { get; private set; }
    public float TotalScratchPercent { get; private set; }
    public const int __ID__ = -1710325118;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// For 0.5 and 1 this gives "{ CoreScratchPercent:0.5,TotalScratchPercent:1,}" under a culture
    /// that uses a dot as the decimal mark.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "CoreScratchPercent:" + CoreScratchPercent + ","
        + "TotalScratchPercent:" + TotalScratchPercent + ","
        + "}";
    }
}

}
