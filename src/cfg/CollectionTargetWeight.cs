/*
 * A FishBuffType variant that carries a list of float weights, an integer index and a float
 * probability. The JSON constructor lets the base read the node first, then reads NewWeightList
 * element by element, then the two scalars. It throws SerializationException at the first value of
 * the wrong JSON kind. Resolve and TranslateText add nothing beyond the base.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


public sealed partial class CollectionTargetWeight : cfg.FishBuffType 
{
    /// <summary>
    /// NewWeightList keeps the array's order and is pre-sized to its count. An empty array yields
    /// an empty list, and a single non-numeric element aborts construction.
    /// </summary>
    public CollectionTargetWeight(JSONNode _json)  : base(_json)
    {
        {if(!_json["NewWeightList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["NewWeightList"]; NewWeightList = new System.Collections.Generic.List<float>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0;     NewWeightList.Add(__v0); }   }
        // Stored as read: nothing here checks that the index falls inside NewWeightList.
        if(!_json["TargetFishIndex"].IsNumber) { throw new SerializationException(); } TargetFishIndex = (int)_json["TargetFishIndex"];
        // Must be a JSON number and is narrowed to float, with no range check.
        if(!_json["NewTargetFishProb"].IsNumber) { throw new SerializationException(); } NewTargetFishProb = (float)_json["NewTargetFishProb"];
          json = _json;
    }

    /// <summary>
    /// The list reference is kept as passed, so later changes to that list show through this
    /// instance; json stays null.
    /// </summary>
    public CollectionTargetWeight(System.Collections.Generic.List<float> NewWeightList, int TargetFishIndex, float NewTargetFishProb ) : base() 
    {
        this.NewWeightList = NewWeightList;
        this.TargetFishIndex = TargetFishIndex;
        this.NewTargetFishProb = NewTargetFishProb;
    }

    public new static CollectionTargetWeight DeserializeCollectionTargetWeight(JSONNode _json)
    {
        return new cfg.CollectionTargetWeight(_json);
    }

    /// <summary>
    /// 新的权重列表，
    /// </summary>
    public System.Collections.Generic.List<float> NewWeightList { get; private set; }

    /// <summary>
    /// 新的目标鱼的索引，
    /// </summary>
    public int TargetFishIndex { get; private set; }

    /// <summary>
    /// 新的目标鱼的概率，
    /// </summary>
    public float NewTargetFishProb { get; private set; }
    
    
    public JSONNode json;

    public const int __ID__ = 1389764935;

    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Prints the list through the shared collection helper, then the two scalars; base fields are
    /// left out.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "NewWeightList:" + Bright.Common.StringUtil.CollectionToString(NewWeightList) + ","
        + "TargetFishIndex:" + TargetFishIndex + ","
        + "NewTargetFishProb:" + NewTargetFishProb + ","
        + "}";
    }
}

}
