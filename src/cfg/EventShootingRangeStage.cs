/*
 * Loads one stage record from a SimpleJSON object: an ID, two int lists DropId and Weight, and
 * MinAttempts. The JSON constructor checks each key in order and throws SerializationException at
 * the first one of the wrong kind. ToString prints both lists through
 * Bright.Common.StringUtil.CollectionToString.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventShootingRangeStage :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public EventShootingRangeStage(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        {
            // DropId and Weight are filled independently, and nothing checks that their lengths
            // match, so DropId [1,2,3] with Weight [5,5] loads without error.
            var __json0 = _json["DropId"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DropId = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                DropId.Add(__v0);
            }
        }
        {
            // Weight entries are ints, and zero or negative values pass, since only IsNumber is
            // checked.
            var __json0 = _json["Weight"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Weight = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                Weight.Add(__v0);
            }
        }
        // MinAttempts has no lower bound here; 0 or a negative value loads as written.
        if(!_json["MinAttempts"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MinAttempts = (int)_json["MinAttempts"];
        json = _json;
    }

    /// <summary>
    /// Stores the lists by reference and the ints as given; json remains null.
    /// </summary>
    public EventShootingRangeStage(int ID, System.Collections.Generic.List<int> DropId, System.Collections.Generic.List<int> Weight, int MinAttempts ) {
        this.ID = ID;
        this.DropId = DropId;
        this.Weight = Weight;
        this.MinAttempts = MinAttempts;
    }

    public static EventShootingRangeStage DeserializeEventShootingRangeStage(SimpleJSON.JSONNode _json)
    {
        return new EventShootingRangeStage(_json);
    }

    public int ID { get; private set; }
    public System.Collections.Generic.List<int> DropId { get; private set; }
    public System.Collections.Generic.List<int> Weight { get; private set; }
    public int MinAttempts { get; private set; }
    public const int __ID__ = 1666782110;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "DropId:" + Bright.Common.StringUtil.CollectionToString(DropId) + ","
        + "Weight:" + Bright.Common.StringUtil.CollectionToString(Weight) + ","
        + "MinAttempts:" + MinAttempts + ","
        + "}";
    }
}

}
