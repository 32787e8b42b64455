/*
 * An EventTargetExtraDrop variant that carries parallel lists for fish IDs and weights, fish extra
 * drops, extra qualities and their drops. The base constructor parses the shared fields from the
 * same node first. Each list here must then be a JSON array of numbers, or SerializationException
 * is thrown. Resolve and TranslateText only pass through to the base class, which handles the
 * inherited fields.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 获得特定鱼种捕捉尝试
/// </summary>
public sealed partial class ETFishCombine : EventTargetExtraDrop 
{
    /// <summary>
    /// The base parse runs before these lists, so a failure in the shared fields throws before any
    /// list is read.
    /// </summary>
    public ETFishCombine(JSONNode _json)  : base(_json) 
    {
        { var _json1 = _json["FishIDList"];if(!_json1.IsArray) { throw new SerializationException(); } FishIDList = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  FishIDList.Add(__v1);} }
        { var _json1 = _json["FishWeightList"];if(!_json1.IsArray) { throw new SerializationException(); } FishWeightList = new System.Collections.Generic.List<float>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { float __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (float)__e1;  FishWeightList.Add(__v1);} }
        { var _json1 = _json["FishExtraDropList"];if(!_json1.IsArray) { throw new SerializationException(); } FishExtraDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  FishExtraDropList.Add(__v1);} }
        { var _json1 = _json["ExtraQuality"];if(!_json1.IsArray) { throw new SerializationException(); } ExtraQuality = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  ExtraQuality.Add(__v1);} }
        { var _json1 = _json["QualityExtraDropList"];if(!_json1.IsArray) { throw new SerializationException(); } QualityExtraDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  QualityExtraDropList.Add(__v1);} }
        json = _json;
    }

    /// <summary>
    /// Calls the parameterless base constructor, so inherited fields keep their defaults and json
    /// stays null.
    /// </summary>
    public ETFishCombine(System.Collections.Generic.List<int> FishIDList, System.Collections.Generic.List<float> FishWeightList, System.Collections.Generic.List<int> FishExtraDropList, System.Collections.Generic.List<int> ExtraQuality, System.Collections.Generic.List<int> QualityExtraDropList )  : base() 
    {
        this.FishIDList = FishIDList;
        this.FishWeightList = FishWeightList;
        this.FishExtraDropList = FishExtraDropList;
        this.ExtraQuality = ExtraQuality;
        this.QualityExtraDropList = QualityExtraDropList;
    }

    public static ETFishCombine DeserializeETFishCombine(JSONNode _json)
    {
        return new ETFishCombine(_json);
    }

    /// <summary>
    /// 批量鱼ID
    /// </summary>
    public System.Collections.Generic.List<int> FishIDList { get; private set; }
    /// <summary>
    /// 每条鱼对应的权值
    /// </summary>
    public System.Collections.Generic.List<float> FishWeightList { get; private set; }
    /// <summary>
    /// 权值下对应的额外掉落dropid
    /// </summary>
    public System.Collections.Generic.List<int> FishExtraDropList { get; private set; }
    /// <summary>
    /// 额外掉落品质
    /// </summary>
    public System.Collections.Generic.List<int> ExtraQuality { get; private set; }
    /// <summary>
    /// 品质额外掉落的dropid
    /// </summary>
    public System.Collections.Generic.List<int> QualityExtraDropList { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = 575993752;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// There are no references to link here; the call only passes through to the base class.
    /// </summary>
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
        // Only this class's lists are printed; inherited fields are left out.
        return "{ "
        + "FishIDList:" + Bright.Common.StringUtil.CollectionToString(FishIDList) + ","
        + "FishWeightList:" + Bright.Common.StringUtil.CollectionToString(FishWeightList) + ","
        + "FishExtraDropList:" + Bright.Common.StringUtil.CollectionToString(FishExtraDropList) + ","
        + "ExtraQuality:" + Bright.Common.StringUtil.CollectionToString(ExtraQuality) + ","
        + "QualityExtraDropList:" + Bright.Common.StringUtil.CollectionToString(QualityExtraDropList) + ","
        + "}";
    }
}
}
