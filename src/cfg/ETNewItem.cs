/*
 * Reads an extra-drop event target made up entirely of seven lists: two of item ids, one of float
 * delays, one of flags and three of strings. The JSON constructor checks and converts them in
 * order and keeps the node in json. The value constructor stores the seven lists as given and
 * leaves json null. Resolve and TranslateText pass straight to the base type, and ToString prints
 * every list.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ETNewItem : cfg.EventTargetExtraDrop 
{
    /// <summary>
    /// Each list must be a JSON array whose items all have the expected type: numbers for the id
    /// and delay lists, true or false for IsDarkness, and strings for FxScene, AudioScene and
    /// AudioReward. IsDarkness rejects 0 or 1, because IsBoolean is checked before AsBool is read,
    /// and a number in FxScene fails IsString. No check compares the list lengths, so NewItemID
    /// [10,11] alongside PerformanceDelay [0.5] loads without error. The first wrong item throws
    /// SerializationException.
    /// </summary>
    public ETNewItem(SimpleJSON.JSONNode _json) : base(_json)
    {
        {var _json1 = _json["NewItemID"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } NewItemID = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  NewItemID.Add(__v); }   }
        {var _json1 = _json["ExtraDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ExtraDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  ExtraDropList.Add(__v); }   }
        {var _json1 = _json["PerformanceDelay"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } PerformanceDelay = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e;  PerformanceDelay.Add(__v); }   }
        {var _json1 = _json["IsDarkness"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } IsDarkness = new System.Collections.Generic.List<bool>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { bool __v;  if(!__e.IsBoolean) { throw new Bright.Serialization.SerializationException(); }  __v = __e.AsBool;  IsDarkness.Add(__v); }   }
        {var _json1 = _json["FxScene"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FxScene = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v;  if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  __v = (string)__e;  FxScene.Add(__v); }   }
        {var _json1 = _json["AudioScene"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } AudioScene = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v;  if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  __v = (string)__e;  AudioScene.Add(__v); }   }
        {var _json1 = _json["AudioReward"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } AudioReward = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v;  if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  __v = (string)__e;  AudioReward.Add(__v); }   }
        // The node is assigned here only after all seven lists have loaded.
        json = _json;
    }

    /// <summary>
    /// Nothing is checked on this path. Any lists, including null ones, are stored by reference as
    /// given.
    /// </summary>
    public ETNewItem(System.Collections.Generic.List<int> NewItemID, System.Collections.Generic.List<int> ExtraDropList, System.Collections.Generic.List<float> PerformanceDelay, System.Collections.Generic.List<bool> IsDarkness, System.Collections.Generic.List<string> FxScene, System.Collections.Generic.List<string> AudioScene, System.Collections.Generic.List<string> AudioReward ) : base() {
        this.NewItemID = NewItemID;
        this.ExtraDropList = ExtraDropList;
        this.PerformanceDelay = PerformanceDelay;
        this.IsDarkness = IsDarkness;
        this.FxScene = FxScene;
        this.AudioScene = AudioScene;
        this.AudioReward = AudioReward;
    }

    public static ETNewItem DeserializeETNewItem(SimpleJSON.JSONNode _json)
    {
        return new cfg.ETNewItem(_json);
    }

    /// <summary>
    /// 给予道具id
    /// </summary>
    public System.Collections.Generic.List<int> NewItemID { get; private set; }
    /// <summary>
    /// 额外道具id
    /// </summary>
    public System.Collections.Generic.List<int> ExtraDropList { get; private set; }
    /// <summary>
    /// 奖励延迟
    /// </summary>
    public System.Collections.Generic.List<float> PerformanceDelay { get; private set; }
    /// <summary>
    /// 黑屏
    /// </summary>
    public System.Collections.Generic.List<bool> IsDarkness { get; private set; }
    /// <summary>
    /// 掉落特效
    /// </summary>
    public System.Collections.Generic.List<string> FxScene { get; private set; }
    /// <summary>
    /// 掉落声效
    /// </summary>
    public System.Collections.Generic.List<string> AudioScene { get; private set; }
    /// <summary>
    /// 掉落奖励声效
    /// </summary>
    public System.Collections.Generic.List<string> AudioReward { get; private set; }
   
    /// <summary>
    /// This stays null on objects built through the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public const int __ID__ = -578550492;
    /// <summary>
    /// Returns this class's fixed constant, so code holding the base type can tell which subtype it
    /// has.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        // No property here is resolved against the tables; only the base part is.
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        // The strings in these lists are not passed to the translator either; only the base part
        // is.
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Each of the seven lists goes through CollectionToString, and a comma follows every field
        // including the last, so the text ends with ,}.
        return "{ "
        + "NewItemID:" + Bright.Common.StringUtil.CollectionToString(NewItemID) + ","
        + "ExtraDropList:" + Bright.Common.StringUtil.CollectionToString(ExtraDropList) + ","
        + "PerformanceDelay:" + Bright.Common.StringUtil.CollectionToString(PerformanceDelay) + ","
        + "IsDarkness:" + Bright.Common.StringUtil.CollectionToString(IsDarkness) + ","
        + "FxScene:" + Bright.Common.StringUtil.CollectionToString(FxScene) + ","
        + "AudioScene:" + Bright.Common.StringUtil.CollectionToString(AudioScene) + ","
        + "AudioReward:" + Bright.Common.StringUtil.CollectionToString(AudioReward) + ","
        + "}";
    }
}

}
