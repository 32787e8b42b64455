/*
 * Holds one card-drop configuration row read from JSON: a box ID, a map ID, a list of background
 * names and a list of per-quality counts. The JSON constructor checks each field and every list
 * element and throws SerializationException on the first mismatch; it keeps the raw node only on
 * success. The value constructor assigns directly. Resolve and TranslateText are empty because no
 * field is linked or localized here.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class FishCardDrop : Bright.Config.BeanBase 
{
    /// <summary>
    /// Set only by the JSON constructor; null for objects built from values.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 679537847;

    /// <summary>
    /// BgNameList accepts only JSON strings and CountByQuality only numbers. An empty array is
    /// valid and gives an empty list: "BgNameList": [] loads fine, while "BgNameList": [3] throws.
    /// </summary>
    public FishCardDrop(SimpleJSON.JSONNode _json)
    {
        { if(!_json["CardBoxID"].IsNumber) { throw new SerializationException(); }  CardBoxID = (int)_json["CardBoxID"]; }
        { if(!_json["MapID"].IsNumber) { throw new SerializationException(); }  MapID = (int)_json["MapID"]; }
        { var _json0 = _json["BgNameList"]; if(!_json0.IsArray) { throw new SerializationException(); } BgNameList = new System.Collections.Generic.List<string>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { string __v0; if(!__e0.IsString) { throw new SerializationException(); }  __v0 = __e0;  BgNameList.Add(__v0); }   }
        { var _json0 = _json["CountByQuality"]; if(!_json0.IsArray) { throw new SerializationException(); } CountByQuality = new System.Collections.Generic.List<int>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { int __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  CountByQuality.Add(__v0); }   }
        json = _json;
    }

    public FishCardDrop(int CardBoxID, int MapID, System.Collections.Generic.List<string> BgNameList, System.Collections.Generic.List<int> CountByQuality ) 
    {
        this.CardBoxID = CardBoxID;
        this.MapID = MapID;
        this.BgNameList = BgNameList;
        this.CountByQuality = CountByQuality;
        
    }

    public static FishCardDrop DeserializeFishCardDrop(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishCardDrop(_json);
    }

    /// <summary>
    /// 卡片合集掉落ID
    /// </summary>
    public int CardBoxID { get; private set; }
    /// <summary>
    /// 用于找到对应当前地图中鱼的掉落W
    /// </summary>
    public int MapID { get; private set; }
    /// <summary>
    /// 有掉落的渔场背景图名称，用于跟当前掉落配置的背景图匹配，一样才刷新卡片合集
    /// </summary>
    public System.Collections.Generic.List<string> BgNameList { get; private set; }
    /// <summary>
    /// 各品质掉落数量，从0开始，再根据FishCard表找到同ID，同Quality的配置，从CardsRequiredList（卡片升级所需数量）中取值，至升级所需数量用完，之后重新随机
    /// </summary>
    public System.Collections.Generic.List<int> CountByQuality { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Both lists are rendered by StringUtil.CollectionToString, and each field ends with a
        // comma.
        return "{ "
        + "CardBoxID:" + CardBoxID + ","
        + "MapID:" + MapID + ","
        + "BgNameList:" + StringUtil.CollectionToString(BgNameList) + ","
        + "CountByQuality:" + StringUtil.CollectionToString(CountByQuality) + ","
        + "}";
    }
}
}
