/*
 * Reads an extra-drop event target tied to one fish buff id, with four lists: fish ids, fish
 * weights, extra drop ids and keepsake weights. The JSON constructor checks and converts the id
 * and then each list in order, and keeps the node in json. The value constructor assigns the five
 * properties directly. Resolve and TranslateText only call the base type, and ToString prints the
 * id and the lists.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ETKeepsake : cfg.EventTargetExtraDrop 
{
    /// <summary>
    /// FishbuffID is a single number. The four lists must be arrays of numbers, converted to int
    /// for FishIDList and FishExtraDropList and to float for the two weight lists. Each list is
    /// read on its own, and nothing here compares their lengths, so FishIDList [5,6] with
    /// FishWeightList [1] is accepted. Any wrong JSON type throws SerializationException, and no
    /// object is returned.
    /// </summary>
    public ETKeepsake(SimpleJSON.JSONNode _json) : base(_json)
    {
        if(!_json["FishbuffID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishbuffID = (int)_json["FishbuffID"]; 
        {var _json1 = _json["FishIDList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FishIDList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  FishIDList.Add(__v); }   }
        {var _json1 = _json["FishWeightList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FishWeightList = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e;  FishWeightList.Add(__v); }   }
        {var _json1 = _json["FishExtraDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FishExtraDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  FishExtraDropList.Add(__v); }   }
        {var _json1 = _json["KeepsakeWeight"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } KeepsakeWeight = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e;  KeepsakeWeight.Add(__v); }   }
        // The node is stored last, only after every field has passed its check.
        json = _json;
    }

    /// <summary>
    /// Builds the object without JSON. The lists are kept by reference, and json stays null.
    /// </summary>
    public ETKeepsake(int FishbuffID, System.Collections.Generic.List<int> FishIDList, System.Collections.Generic.List<float> FishWeightList, System.Collections.Generic.List<int> FishExtraDropList, System.Collections.Generic.List<float> KeepsakeWeight ) : base() {
        this.FishbuffID = FishbuffID;
        this.FishIDList = FishIDList;
        this.FishWeightList = FishWeightList;
        this.FishExtraDropList = FishExtraDropList;
        this.KeepsakeWeight = KeepsakeWeight;
    }

    public static ETKeepsake DeserializeETKeepsake(SimpleJSON.JSONNode _json)
    {
        return new cfg.ETKeepsake(_json);
    }

    /// <summary>
    /// FishBuff可能干预/增加的纪念品列表
    /// </summary>
    public int FishbuffID { get; private set; }
    /// <summary>
    /// 对应的FishIDList
    /// </summary>
    public System.Collections.Generic.List<int> FishIDList { get; private set; }
    /// <summary>
    /// 对应的FishID权重列表
    /// </summary>
    public System.Collections.Generic.List<float> FishWeightList { get; private set; }
    /// <summary>
    /// 加成钓到鱼有的概率触发
    /// </summary>
    public System.Collections.Generic.List<int> FishExtraDropList { get; private set; }
    /// <summary>
    /// 加成钓到鱼有的概率触发
    /// </summary>
    public System.Collections.Generic.List<float> KeepsakeWeight { get; private set; }
    /// <summary>
    /// This field is public and writable. The properties above never read it again, so replacing it
    /// does not change them.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 2126966524;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Each list goes through CollectionToString, and a trailing comma follows the last field
        // too.
        return "{ "
        + "FishbuffID:" + FishbuffID + ","
        + "FishIDList:" + Bright.Common.StringUtil.CollectionToString(FishIDList) + ","
        + "FishWeightList:" + Bright.Common.StringUtil.CollectionToString(FishWeightList) + ","
        + "FishExtraDropList:" + Bright.Common.StringUtil.CollectionToString(FishExtraDropList) + ","
        + "KeepsakeWeight:" + Bright.Common.StringUtil.CollectionToString(KeepsakeWeight) + ","
        + "}";
    }
}

}
