/*
 * Holds one card definition read from JSON: IDs, a quality, a maximum level, and three per-level
 * lists (one of card counts, two of float multipliers). The JSON constructor checks each field and
 * each list element and throws SerializationException on the first mismatch. The value constructor
 * takes the lists as given. No lookup or text translation applies, so Resolve and TranslateText
 * are empty.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class FishCard : Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw node, set only by the JSON constructor and null otherwise.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -468230744;

    /// <summary>
    /// All three lists are parsed the same way: the node must be an array, the list is sized to its
    /// element count, and every element must be a number. For example, WeightMagList [1, 1.2, 1.5]
    /// yields three floats, while [1, null] throws. Nothing here compares the list lengths with
    /// MaxLevel or with each other.
    /// </summary>
    public FishCard(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["FishID"].IsNumber) { throw new SerializationException(); }  FishID = (int)_json["FishID"]; }
        { if(!_json["Quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_json["Quality"]; }
        { if(!_json["MaxLevel"].IsNumber) { throw new SerializationException(); }  MaxLevel = (int)_json["MaxLevel"]; }
        { var _json0 = _json["CardsRequiredList"]; if(!_json0.IsArray) { throw new SerializationException(); } CardsRequiredList = new System.Collections.Generic.List<int>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { int __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  CardsRequiredList.Add(__v0); }   }
        { var _json0 = _json["WeightMagList"]; if(!_json0.IsArray) { throw new SerializationException(); } WeightMagList = new System.Collections.Generic.List<float>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { float __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0;  WeightMagList.Add(__v0); }   }
        { var _json0 = _json["DamageMagList"]; if(!_json0.IsArray) { throw new SerializationException(); } DamageMagList = new System.Collections.Generic.List<float>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { float __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (float)__e0;  DamageMagList.Add(__v0); }   }
        json = _json;
    }

    /// <summary>
    /// The lists are kept by reference, not copied, so later changes the caller makes to them show
    /// through this card.
    /// </summary>
    public FishCard(int ID, int FishID, int Quality, int MaxLevel, System.Collections.Generic.List<int> CardsRequiredList, System.Collections.Generic.List<float> WeightMagList, System.Collections.Generic.List<float> DamageMagList ) 
    {
        this.ID = ID;
        this.FishID = FishID;
        this.Quality = Quality;
        this.MaxLevel = MaxLevel;
        this.CardsRequiredList = CardsRequiredList;
        this.WeightMagList = WeightMagList;
        this.DamageMagList = DamageMagList;
        
    }

    public static FishCard DeserializeFishCard(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishCard(_json);
    }

    /// <summary>
    /// 卡片ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 对应鱼ID
    /// </summary>
    public int FishID { get; private set; }
    /// <summary>
    /// 卡片品质
    /// </summary>
    public int Quality { get; private set; }
    /// <summary>
    /// 卡片最高等级
    /// </summary>
    public int MaxLevel { get; private set; }
    /// <summary>
    /// 卡片升级所需数量，从0级开始到最大等级，表示从0级升到对应索引的等级，例：策划填写1,2,5，MaxLev3，0级需要1张，1级需要2张，2级需要5张
    /// </summary>
    public System.Collections.Generic.List<int> CardsRequiredList { get; private set; }
    /// <summary>
    /// 鱼重量系数，从0级开始，第i级对应i-1级的系数
    /// </summary>
    public System.Collections.Generic.List<float> WeightMagList { get; private set; }
    /// <summary>
    /// 攻击力系数，从0级开始，第i级对应i-1级的系数
    /// </summary>
    public System.Collections.Generic.List<float> DamageMagList { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each list is rendered by StringUtil.CollectionToString, and every field, the last one
        // included, is followed by a comma.
        return "{ "
        + "ID:" + ID + ","
        + "FishID:" + FishID + ","
        + "Quality:" + Quality + ","
        + "MaxLevel:" + MaxLevel + ","
        + "CardsRequiredList:" + StringUtil.CollectionToString(CardsRequiredList) + ","
        + "WeightMagList:" + StringUtil.CollectionToString(WeightMagList) + ","
        + "DamageMagList:" + StringUtil.CollectionToString(DamageMagList) + ","
        + "}";
    }
}
}
