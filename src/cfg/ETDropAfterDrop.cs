/*
 * Reads an extra-drop event target whose item drops, cash drops and stats are lists, along with
 * three strings. The JSON constructor checks and converts each field in order and keeps the source
 * node in json. The value constructor assigns the six properties and leaves json null. Resolve and
 * TranslateText defer wholly to the base type, and ToString prints the fields.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ETDropAfterDrop : cfg.EventTargetExtraDrop 
{
    /// <summary>
    /// Each list is parsed inside its own brace block, so the temporary name _json1 can be reused.
    /// Each list is sized from the array count before it is filled: ExtraDropList [101,102] becomes
    /// a two-item list, while [] gives an empty one. A value that is not an array, or an item that
    /// is not a number, throws SerializationException before any later field is read.
    /// </summary>
    public ETDropAfterDrop(SimpleJSON.JSONNode _json) : base(_json)
    {
        {var _json1 = _json["ExtraDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ExtraDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  ExtraDropList.Add(__v); }   }
        {var _json1 = _json["ExtraCashDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ExtraCashDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  ExtraCashDropList.Add(__v); }   }
        {var _json1 = _json["StatsChange"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } StatsChange = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e;  StatsChange.Add(__v); }   }
        if(!_json["Mode"].IsString) { throw new Bright.Serialization.SerializationException(); }  Mode = (string)_json["Mode"];
        // Bone and Fx must still be JSON strings even when they are meant to be empty. An empty
        // string passes the check, but a JSON null or an absent key stops construction.
        if(!_json["Bone"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bone = (string)_json["Bone"];
        if(!_json["Fx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fx = (string)_json["Fx"];
        json = _json;
    }

    /// <summary>
    /// The three lists are stored as given, not copied.
    /// </summary>
    public ETDropAfterDrop(System.Collections.Generic.List<int> ExtraDropList, System.Collections.Generic.List<int> ExtraCashDropList, System.Collections.Generic.List<float> StatsChange, string Mode, string Bone, string Fx ) : base() {
        this.ExtraDropList = ExtraDropList;
        this.ExtraCashDropList = ExtraCashDropList;
        this.StatsChange = StatsChange;
        this.Mode = Mode;
        this.Bone = Bone;
        this.Fx = Fx;
    }

    public static ETDropAfterDrop DeserializeETDropAfterDrop(SimpleJSON.JSONNode _json)
    {
        return new cfg.ETDropAfterDrop(_json);
    }

    /// <summary>
    /// 额外道具id
    /// </summary>
    public System.Collections.Generic.List<int> ExtraDropList { get; private set; }
    /// <summary>
    /// 额外金币掉落
    /// </summary>
    public System.Collections.Generic.List<int> ExtraCashDropList { get; private set; }
    /// <summary>
    /// 属性汇总
    /// </summary>
    public System.Collections.Generic.List<float> StatsChange { get; private set; }
    /// <summary>
    /// 动画
    /// </summary>
    public string Mode { get; private set; }
    /// <summary>
    /// 父节点名字(设置空不播动画)
    /// </summary>
    public string Bone { get; private set; }
    /// <summary>
    /// 特效请配置特效名字(设置空不播特效)
    /// </summary>
    public string Fx { get; private set; }
   
    /// <summary>
    /// Set only by the JSON constructor. It holds the node that was parsed, so the raw data stays
    /// reachable after construction.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1078568013;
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
        // Empty strings print nothing between the colon and the comma, so empty Bone and Fx end
        // the text as Bone:,Fx:,}.
        return "{ "
        + "ExtraDropList:" + Bright.Common.StringUtil.CollectionToString(ExtraDropList) + ","
        + "ExtraCashDropList:" + Bright.Common.StringUtil.CollectionToString(ExtraCashDropList) + ","
        + "StatsChange:" + Bright.Common.StringUtil.CollectionToString(StatsChange) + ","
        + "Mode:" + Mode + ","
        + "Bone:" + Bone + ","
        + "Fx:" + Fx + ","
        + "}";
    }
}

}
