/*
 * Reads one extra-drop event target from JSON: two integer drop ids, a table of float rows, six
 * strings and three float delays. The JSON constructor checks every field's JSON type in the order
 * written and converts it, so the first bad field stops construction. The value constructor
 * assigns the same twelve properties directly. Resolve and TranslateText only call the base type,
 * and ToString prints every field. This type has no json field and does not keep the parsed node.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ETChangeMaterial : cfg.EventTargetExtraDrop 
{
    /// <summary>
    /// The base type reads its share of the node first. Here ExtraDropList and ExtraCashDropList
    /// are single integers, not arrays. StatsChange must be an array of arrays of numbers:
    /// [[1,0.5],[2]] gives rows [1,0.5] and [2], and rows may differ in length. An empty outer
    /// array gives an empty table. A row that is not an array, or a cell that is not a number,
    /// throws SerializationException.
    /// </summary>
    public ETChangeMaterial(SimpleJSON.JSONNode _json) : base(_json)
    {
        if(!_json["ExtraDropList"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExtraDropList = (int)_json["ExtraDropList"]; 
        if(!_json["ExtraCashDropList"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExtraCashDropList = (int)_json["ExtraCashDropList"]; 
        {var _json1 = _json["StatsChange"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } StatsChange = new System.Collections.Generic.List<System.Collections.Generic.List<float>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<float> __v;  {var _json2 = __e; if(!_json2.IsArray) { throw new Bright.Serialization.SerializationException(); } __v = new System.Collections.Generic.List<float>(_json2.Count); foreach(SimpleJSON.JSONNode __e2 in _json2.Children) { float __v2;  if(!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v2 = (float)__e2;  __v.Add(__v2); }   }  StatsChange.Add(__v); }   }
        // String fields are checked with IsString, so a JSON number in their place is rejected
        // rather than turned into text.
        if(!_json["Mode"].IsString) { throw new Bright.Serialization.SerializationException(); }  Mode = (string)_json["Mode"];
        if(!_json["Bone"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bone = (string)_json["Bone"];
        // Delays are read as float, and IsNumber accepts whole and fractional JSON numbers alike.
        if(!_json["ModeDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ModeDelay = (float)_json["ModeDelay"]; 
        if(!_json["MaterialChange"].IsString) { throw new Bright.Serialization.SerializationException(); }  MaterialChange = (string)_json["MaterialChange"];
        if(!_json["MaterialChangeDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaterialChangeDelay = (float)_json["MaterialChangeDelay"]; 
        if(!_json["FxChange"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxChange = (string)_json["FxChange"];
        if(!_json["FxChangeDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FxChangeDelay = (float)_json["FxChangeDelay"]; 
        if(!_json["AudioChange"].IsString) { throw new Bright.Serialization.SerializationException(); }  AudioChange = (string)_json["AudioChange"];
        if(!_json["FxRewardScene"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxRewardScene = (string)_json["FxRewardScene"];
    }

    /// <summary>
    /// Builds the object without JSON. StatsChange is stored by reference, and neither the outer
    /// list nor the inner lists are copied, so edits the caller makes still show through this
    /// object.
    /// </summary>
    public ETChangeMaterial(int ExtraDropList, int ExtraCashDropList, System.Collections.Generic.List<System.Collections.Generic.List<float>> StatsChange, string Mode, string Bone, float ModeDelay, string MaterialChange, float MaterialChangeDelay, string FxChange, float FxChangeDelay, string AudioChange, string FxRewardScene ) : base() {
        this.ExtraDropList = ExtraDropList;
        this.ExtraCashDropList = ExtraCashDropList;
        this.StatsChange = StatsChange;
        this.Mode = Mode;
        this.Bone = Bone;
        this.ModeDelay = ModeDelay;
        this.MaterialChange = MaterialChange;
        this.MaterialChangeDelay = MaterialChangeDelay;
        this.FxChange = FxChange;
        this.FxChangeDelay = FxChangeDelay;
        this.AudioChange = AudioChange;
        this.FxRewardScene = FxRewardScene;
    }

    public static ETChangeMaterial DeserializeETChangeMaterial(SimpleJSON.JSONNode _json)
    {
        return new cfg.ETChangeMaterial(_json);
    }

    /// <summary>
    /// 额外道具id
    /// </summary>
    public int ExtraDropList { get; private set; }
    /// <summary>
    /// 额外金币掉落
    /// </summary>
    public int ExtraCashDropList { get; private set; }
    /// <summary>
    /// 属性汇总
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<float>> StatsChange { get; private set; }
    /// <summary>
    /// 变更动画
    /// </summary>
    public string Mode { get; private set; }
    /// <summary>
    /// 父节点名字
    /// </summary>
    public string Bone { get; private set; }
    /// <summary>
    /// 变更动画延迟
    /// </summary>
    public float ModeDelay { get; private set; }
    /// <summary>
    /// Mesh根节点
    /// </summary>
    public string MaterialChange { get; private set; }
    /// <summary>
    /// Mesh延迟
    /// </summary>
    public float MaterialChangeDelay { get; private set; }
    /// <summary>
    /// 特效根节点
    /// </summary>
    public string FxChange { get; private set; }
    /// <summary>
    /// 特效延迟
    /// </summary>
    public float FxChangeDelay { get; private set; }
    /// <summary>
    /// 音效根节点
    /// </summary>
    public string AudioChange { get; private set; }
    /// <summary>
    /// 背包特效要监听
    /// </summary>
    public string FxRewardScene { get; private set; }
   

    public const int __ID__ = 224699270;
    /// <summary>
    /// Returns this class's fixed constant, so code that holds the base type can tell this subtype
    /// apart.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        // This type adds no references of its own to resolve, so only the base part is handled.
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Every field, the last one included, is followed by a comma. StatsChange goes through
        // CollectionToString because List's own ToString would print only the type name.
        return "{ "
        + "ExtraDropList:" + ExtraDropList + ","
        + "ExtraCashDropList:" + ExtraCashDropList + ","
        + "StatsChange:" + Bright.Common.StringUtil.CollectionToString(StatsChange) + ","
        + "Mode:" + Mode + ","
        + "Bone:" + Bone + ","
        + "ModeDelay:" + ModeDelay + ","
        + "MaterialChange:" + MaterialChange + ","
        + "MaterialChangeDelay:" + MaterialChangeDelay + ","
        + "FxChange:" + FxChange + ","
        + "FxChangeDelay:" + FxChangeDelay + ","
        + "AudioChange:" + AudioChange + ","
        + "FxRewardScene:" + FxRewardScene + ","
        + "}";
    }
}

}
