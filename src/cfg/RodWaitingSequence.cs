/*
 * Holds one waiting-sequence config row keyed by ID, made of four float lists read from JSON
 * arrays: zone weights, move times, stay times and stay move counts. The JSON constructor rejects
 * a non-array field or a non-numeric element with SerializationException. The positional
 * constructor stores the given lists as they are. No text is localized and no other table is
 * referenced, so TranslateText and Resolve do nothing.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class RodWaitingSequence :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Each list is built with capacity equal to the array's Count and filled in array order, so
    /// index i in the JSON is index i in the list. Nothing ties the four lists' lengths together or
    /// checks value ranges. StayMoveCount is kept as float, so [1] loads as 1.0f and a value of 1.5
    /// would load unchanged.
    /// </summary>
    public RodWaitingSequence(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; 
        { if(!_json["ZoneWeight"].IsArray) { throw new SerializationException(); } ZoneWeight = new System.Collections.Generic.List<float>(_json["ZoneWeight"].Count); foreach(var _e in _json["ZoneWeight"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; ZoneWeight.Add(_v); }   }
        { if(!_json["MoveTime"].IsArray) { throw new SerializationException(); } MoveTime = new System.Collections.Generic.List<float>(_json["MoveTime"].Count); foreach(var _e in _json["MoveTime"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; MoveTime.Add(_v); }   }
        { if(!_json["StayTime"].IsArray) { throw new SerializationException(); } StayTime = new System.Collections.Generic.List<float>(_json["StayTime"].Count); foreach(var _e in _json["StayTime"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; StayTime.Add(_v); }   }
        { if(!_json["StayMoveCount"].IsArray) { throw new SerializationException(); } StayMoveCount = new System.Collections.Generic.List<float>(_json["StayMoveCount"].Count); foreach(var _e in _json["StayMoveCount"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; StayMoveCount.Add(_v); }   }
// Only the JSON path sets json; the positional constructor leaves it null.
json = _json; 
    }

    /// <summary>
    /// Keeps the list references passed in rather than copying their contents.
    /// </summary>
    public RodWaitingSequence(int ID, System.Collections.Generic.List<float> ZoneWeight, System.Collections.Generic.List<float> MoveTime, System.Collections.Generic.List<float> StayTime, System.Collections.Generic.List<float> StayMoveCount ) 
    {
        this.ID = ID;
        this.ZoneWeight = ZoneWeight;
        this.MoveTime = MoveTime;
        this.StayTime = StayTime;
        this.StayMoveCount = StayMoveCount;
    }

    public static RodWaitingSequence DeserializeRodWaitingSequence(JSONNode _json)
    {
        return new cfg.RodWaitingSequence(_json);
    }

    /// <summary>
    /// 序列ID+
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 抛竿点落点区域权重
    /// </summary>
    public System.Collections.Generic.List<float> ZoneWeight { get; private set; }
    /// <summary>
    /// 浮漂在区域间移动时间_见规则说明
    /// </summary>
    public System.Collections.Generic.List<float> MoveTime { get; private set; }
    /// <summary>
    /// 浮漂在区域内等待时间范围_见规则说明
    /// </summary>
    public System.Collections.Generic.List<float> StayTime { get; private set; }
    /// <summary>
    /// 钓鱼时，没有咬钩前区域间移动次数，一般会是1次，不大于3
    /// </summary>
    public System.Collections.Generic.List<float> StayMoveCount { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = -2124224377;
      public override string ToString()
      {
          // Each list is printed through StringUtil.CollectionToString, and every entry is
          // followed by a comma.
          return "{ "
      + "ID:" + ID + ","
      + "ZoneWeight:" + Bright.Common.StringUtil.CollectionToString(ZoneWeight) + ","
      + "MoveTime:" + Bright.Common.StringUtil.CollectionToString(MoveTime) + ","
      + "StayTime:" + Bright.Common.StringUtil.CollectionToString(StayTime) + ","
      + "StayMoveCount:" + Bright.Common.StringUtil.CollectionToString(StayMoveCount) + ","
      + "}";
      }

      public void Resolve(Dictionary<string, object> _tables)
      {
      }

      public void TranslateText(System.Func<string, string, string> translator)
      {
      }
      public JSONNode json;
    }
}
