/*
 * Reads an extra-drop event target whose drop range is a list of MapFishList objects, plus three
 * strings. The JSON constructor hands each array element to MapFishList.DeserializeMapFishList and
 * keeps the node. Resolve and TranslateText run the base step first and then visit every list
 * element, so the nested entries take part in both passes.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ETDropByFish : cfg.EventTargetExtraDrop 
{
    /// <summary>
    /// Every ExtraDropList element must be a JSON object. A number or string item throws
    /// SerializationException before MapFishList is asked to read it.
    /// </summary>
    public ETDropByFish(SimpleJSON.JSONNode _json) : base(_json)
    {
        {var _json1 = _json["ExtraDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ExtraDropList = new System.Collections.Generic.List<MapFishList>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { MapFishList __v;  if(!__e.IsObject) { throw new Bright.Serialization.SerializationException(); }  __v = MapFishList.DeserializeMapFishList(__e);  ExtraDropList.Add(__v); }   }
        if(!_json["Mode"].IsString) { throw new Bright.Serialization.SerializationException(); }  Mode = (string)_json["Mode"];
        if(!_json["Bone"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bone = (string)_json["Bone"];
        if(!_json["Fx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fx = (string)_json["Fx"];
        json = _json;
    }

    /// <summary>
    /// The list is stored as given, and Resolve and TranslateText later walk this same instance.
    /// </summary>
    public ETDropByFish(System.Collections.Generic.List<MapFishList> ExtraDropList, string Mode, string Bone, string Fx ) : base() {
        this.ExtraDropList = ExtraDropList;
        this.Mode = Mode;
        this.Bone = Bone;
        this.Fx = Fx;
    }

    public static ETDropByFish DeserializeETDropByFish(SimpleJSON.JSONNode _json)
    {
        return new cfg.ETDropByFish(_json);
    }

    /// <summary>
    /// 可额外掉落道具范围
    /// </summary>
    public System.Collections.Generic.List<MapFishList> ExtraDropList { get; private set; }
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
   
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 2125362477;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
        // The ?. operator skips any null entry, which a list passed to the value constructor could
        // contain.
        foreach(var _e in ExtraDropList) { _e?.Resolve(_tables); }
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
        // This is the same walk as Resolve, so each MapFishList's text goes through the translator
        // after the base type's text does.
        foreach(var _e in ExtraDropList) { _e?.TranslateText(translator); }
    }

    public override string ToString()
    {
        return "{ "
        + "ExtraDropList:" + Bright.Common.StringUtil.CollectionToString(ExtraDropList) + ","
        + "Mode:" + Mode + ","
        + "Bone:" + Bone + ","
        + "Fx:" + Fx + ","
        + "}";
    }
}

}
