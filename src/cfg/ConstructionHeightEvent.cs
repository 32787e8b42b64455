/*
 * Holds the settings for one height step of a construction: an integer height, crane timing and
 * height floats, camera offsets, drag values and a list of event IDs. The JSON constructor checks
 * that each value is a number, narrows the float fields from JSON doubles, and fills SpEventList
 * from an array. It throws SerializationException at the first mismatch. Resolve and TranslateText
 * are empty, so no method changes the data after construction.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class ConstructionHeightEvent :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads the nine scalar fields first and SpEventList last. Because construction stops at the
    /// first bad value, a failure says nothing about later fields. SpEventList keeps array order in
    /// a list pre-sized to the count, and an empty array gives an empty list.
    /// </summary>
    public ConstructionHeightEvent(JSONNode _json) 
    {
        // Cast to int, so a value such as 15.5 in the JSON is stored as 15.
        if(!_json["Height"].IsNumber) { throw new SerializationException(); } Height = (int)_json["Height"];
        // No check relates the crane values to each other or to Height; each is stored as read
        // after float narrowing.
        if(!_json["CraneHeightToFocus"].IsNumber) { throw new SerializationException(); } CraneHeightToFocus = (float)_json["CraneHeightToFocus"];
        if(!_json["CraneCycleTime"].IsNumber) { throw new SerializationException(); } CraneCycleTime = (float)_json["CraneCycleTime"];
        if(!_json["CraneHeightRise"].IsNumber) { throw new SerializationException(); } CraneHeightRise = (float)_json["CraneHeightRise"];
        if(!_json["CraneRiseTime"].IsNumber) { throw new SerializationException(); } CraneRiseTime = (float)_json["CraneRiseTime"];
        if(!_json["CameraYOffest"].IsNumber) { throw new SerializationException(); } CameraYOffest = (float)_json["CameraYOffest"];
        if(!_json["CameraDepth"].IsNumber) { throw new SerializationException(); } CameraDepth = (float)_json["CameraDepth"];
        // The drag values have no lower bound here, so a negative number passes.
        if(!_json["LinearDrag"].IsNumber) { throw new SerializationException(); } LinearDrag = (float)_json["LinearDrag"];
        if(!_json["AngularDrag"].IsNumber) { throw new SerializationException(); } AngularDrag = (float)_json["AngularDrag"];
        {if(!_json["SpEventList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["SpEventList"]; SpEventList = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;     SpEventList.Add(__v0); }   }
          json = _json;
    }

    /// <summary>
    /// Stores all ten values unchecked, keeps the SpEventList reference as passed and leaves json
    /// null.
    /// </summary>
    public ConstructionHeightEvent(int Height, float CraneHeightToFocus, float CraneCycleTime, float CraneHeightRise, float CraneRiseTime, float CameraYOffest, float CameraDepth, float LinearDrag, float AngularDrag, System.Collections.Generic.List<int> SpEventList ) 
    {
        this.Height = Height;
        this.CraneHeightToFocus = CraneHeightToFocus;
        this.CraneCycleTime = CraneCycleTime;
        this.CraneHeightRise = CraneHeightRise;
        this.CraneRiseTime = CraneRiseTime;
        this.CameraYOffest = CameraYOffest;
        this.CameraDepth = CameraDepth;
        this.LinearDrag = LinearDrag;
        this.AngularDrag = AngularDrag;
        this.SpEventList = SpEventList;
    }

    public static ConstructionHeightEvent DeserializeConstructionHeightEvent(JSONNode _json)
    {
        return new cfg.ConstructionHeightEvent(_json);
    }

    /// <summary>
    /// 高度.
    /// </summary>
    public int Height { get; private set; }

    /// <summary>
    /// Crane 触碰高度目标物后停留的高度.Crane 减速停留的时间为 2s.
    /// </summary>
    public float CraneHeightToFocus { get; private set; }

    /// <summary>
    /// Crane 循环上下运动的周期时间，
    /// </summary>
    public float CraneCycleTime { get; private set; }

    /// <summary>
    /// Crane 运动的总提升高度，
    /// </summary>
    public float CraneHeightRise { get; private set; }

    /// <summary>
    /// Crane 从循环状态提升至终止高度用时.
    /// </summary>
    public float CraneRiseTime { get; private set; }

    /// <summary>
    /// 相机抖动的 Y 轴位置，
    /// </summary>
    public float CameraYOffest { get; private set; }

    /// <summary>
    /// 特写镜头相机位置的 Z 坐标.
    /// </summary>
    public float CameraDepth { get; private set; }

    /// <summary>
    /// 货物的线阻力.
    /// </summary>
    public float LinearDrag { get; private set; }

    /// <summary>
    /// 货物的角阻力.
    /// </summary>
    public float AngularDrag { get; private set; }

    /// <summary>
    /// 高度事件列表.
    /// </summary>
    public System.Collections.Generic.List<int> SpEventList { get; private set; }
    
    /// <summary>
    /// Null for instances built by the argument constructor.
    /// </summary>
    public JSONNode json;

    public const int __ID__ = 1117193218;

    public override int GetTypeId() => __ID__;

    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Floats are concatenated with default formatting, which follows the current culture, so a
    /// value such as 1.5 may print as 1,5.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Height:" + Height + ","
        + "CraneHeightToFocus:" + CraneHeightToFocus + ","
        + "CraneCycleTime:" + CraneCycleTime + ","
        + "CraneHeightRise:" + CraneHeightRise + ","
        + "CraneRiseTime:" + CraneRiseTime + ","
        + "CameraYOffest:" + CameraYOffest + ","
        + "CameraDepth:" + CameraDepth + ","
        + "LinearDrag:" + LinearDrag + ","
        + "AngularDrag:" + AngularDrag + ","
        + "SpEventList:" + Bright.Common.StringUtil.CollectionToString(SpEventList) + ","
        + "}";
    }
}

}
