/*
 * Adds a start time and an end time to a FishingEventType. Both are kept as the raw JSON strings,
 * with no parsing or ordering check. The base class reads its own part of the same node first;
 * this class then checks that both time keys are strings.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class LimitedTime :  FishingEventType 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// base(_json) runs before this body, so a failure in the base part throws before StartTime is
    /// examined.
    /// </summary>
    public LimitedTime(SimpleJSON.JSONNode _json) : base(_json) 
    {
        if (!_json["StartTime"].IsString) { throw new Bright.Serialization.SerializationException(); }  StartTime = _json["StartTime"];
        if (!_json["EndTime"].IsString) { throw new Bright.Serialization.SerializationException(); }  EndTime = _json["EndTime"];
       json = _json;
    }

    /// <summary>
    /// Calls the parameterless base constructor and leaves json null.
    /// </summary>
    public LimitedTime(string StartTime, string EndTime ) : base() 
    {
        this.StartTime = StartTime;
        this.EndTime = EndTime;
    }

    public static LimitedTime DeserializeLimitedTime(SimpleJSON.JSONNode _json)
    {
        return new cfg.LimitedTime(_json);
    }

    public string StartTime { get; private set; }
    public string EndTime { get; private set; }
    public const int __ID__ = -858232985;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Adds nothing of its own and only passes the tables to the base class.
    /// </summary>
    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Prints only StartTime and EndTime; no base-class field appears in the text.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "StartTime:" + StartTime + ","
        + "EndTime:" + EndTime + ","
        + "}";
    }
}
}
