/*
 * Loads one stage record from a SimpleJSON object: an ID, a Number, two int lists and six int
 * settings. The JSON constructor validates each key in declaration order and throws
 * SerializationException at the first key of the wrong kind, so no partly filled record is
 * returned. DeserializeEventPotionStage forwards to that constructor, the value constructor builds
 * records directly, and ToString formats all fields.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventPotionStage :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The same node that was parsed, set only after all ten fields succeed; it is null when the
    /// value constructor is used.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public EventPotionStage(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Numbers are checked with IsNumber only, so no range is enforced: zero or negative values
        // load as they are.
        if(!_json["Number"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Number = (int)_json["Number"];
        {
            // Capacity comes from the array's Count, and elements are appended in JSON order, so
            // ResourceList[0] is the first array entry; an empty array gives an empty, non-null
            // list.
            var __json0 = _json["ResourceList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ResourceList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                ResourceList.Add(__v0);
            }
        }
        {
            var __json0 = _json["DisplayList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DisplayList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                DisplayList.Add(__v0);
            }
        }
        // The six scalar ints from here on are read independently; none is compared with another
        // or with the list lengths, so WeightLimit smaller than WeightRandom, for example, is
        // accepted.
        if(!_json["SortingType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SortingType = (int)_json["SortingType"];
        if(!_json["WeightRandom"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WeightRandom = (int)_json["WeightRandom"];
        if(!_json["WeightLimit"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WeightLimit = (int)_json["WeightLimit"];
        if(!_json["LimitParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LimitParam = (int)_json["LimitParam"];
        if(!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"];
        if(!_json["FountainLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FountainLevel = (int)_json["FountainLevel"];
        json = _json;
    }

    /// <summary>
    /// Assigns the arguments unchecked and shares the two list references with the caller; json
    /// remains null.
    /// </summary>
    public EventPotionStage(int ID, int Number, System.Collections.Generic.List<int> ResourceList, System.Collections.Generic.List<int> DisplayList, int SortingType, int WeightRandom, int WeightLimit, int LimitParam, int Reward, int FountainLevel ) {
        this.ID = ID;
        this.Number = Number;
        this.ResourceList = ResourceList;
        this.DisplayList = DisplayList;
        this.SortingType = SortingType;
        this.WeightRandom = WeightRandom;
        this.WeightLimit = WeightLimit;
        this.LimitParam = LimitParam;
        this.Reward = Reward;
        this.FountainLevel = FountainLevel;
    }

    public static EventPotionStage DeserializeEventPotionStage(SimpleJSON.JSONNode _json)
    {
        return new EventPotionStage(_json);
    }

    public int ID { get; private set; }
    public int Number { get; private set; }
    public System.Collections.Generic.List<int> ResourceList { get; private set; }
    public System.Collections.Generic.List<int> DisplayList { get; private set; }
    public int SortingType { get; private set; }
    public int WeightRandom { get; private set; }
    public int WeightLimit { get; private set; }
    public int LimitParam { get; private set; }
    public int Reward { get; private set; }
    public int FountainLevel { get; private set; }
    public const int __ID__ = 985547345;
    /// <summary>
    /// Returns the class's fixed __ID__ constant, which is identical for every instance.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// The body is empty, so nothing is looked up in _tables and the record stays as loaded;
    /// TranslateText below is likewise empty.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The output ends with ",}" because every field, the last included, is followed by a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Number:" + Number + ","
        + "ResourceList:" + Bright.Common.StringUtil.CollectionToString(ResourceList) + ","
        + "DisplayList:" + Bright.Common.StringUtil.CollectionToString(DisplayList) + ","
        + "SortingType:" + SortingType + ","
        + "WeightRandom:" + WeightRandom + ","
        + "WeightLimit:" + WeightLimit + ","
        + "LimitParam:" + LimitParam + ","
        + "Reward:" + Reward + ","
        + "FountainLevel:" + FountainLevel + ","
        + "}";
    }
}

}
