/*
 * Loads one reward step from a SimpleJSON object as four ints: TaskID, TokenRequired, DropReward
 * and NextTask. The JSON constructor throws SerializationException at the first key that is not a
 * JSON number, so a partial record is never returned.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventScratchReward :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public EventScratchReward(SimpleJSON.JSONNode _json) 
    {
        if(!_json["TaskID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskID = (int)_json["TaskID"];
        if(!_json["TokenRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TokenRequired = (int)_json["TokenRequired"];
        if(!_json["DropReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropReward = (int)_json["DropReward"];
        // NextTask is stored as a plain int; nothing here checks that it names an existing TaskID
        // or that steps do not loop back, since Resolve below is empty.
        if(!_json["NextTask"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextTask = (int)_json["NextTask"];
        json = _json;
    }

    /// <summary>
    /// Assigns the values without validation; json stays null.
    /// </summary>
    public EventScratchReward(int TaskID, int TokenRequired, int DropReward, int NextTask ) {
        this.TaskID = TaskID;
        this.TokenRequired = TokenRequired;
        this.DropReward = DropReward;
        this.NextTask = NextTask;
    }

    public static EventScratchReward DeserializeEventScratchReward(SimpleJSON.JSONNode _json)
    {
        return new EventScratchReward(_json);
    }

    public int TaskID { get; private set; }
    public int TokenRequired { get; private set; }
    public int DropReward { get; private set; }
    public int NextTask { get; private set; }
    public const int __ID__ = -1289859473;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// For TaskID 1, TokenRequired 10, DropReward 5 and NextTask 2 the result is "{
    /// TaskID:1,TokenRequired:10,DropReward:5,NextTask:2,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "TaskID:" + TaskID + ","
        + "TokenRequired:" + TokenRequired + ","
        + "DropReward:" + DropReward + ","
        + "NextTask:" + NextTask + ","
        + "}";
    }
}

}
