/*
 * Turns one partner-robot row into a typed object, either by parsing a SimpleJSON node or by
 * taking ready values through the second constructor. The JSON path checks each key's node type
 * before converting it. On the first mismatch it throws
 * Bright.Serialization.SerializationException, so the caller never gets a partly filled object. ID
 * and Weight are single integers, and the five list fields are parsed one element at a time.
 * Resolve and TranslateText do nothing for this type, and ToString prints every field for
 * inspection.
 */
namespace cfg
{
/// <summary>
///合作机器号
/// </summary>
public sealed class EventPartnerRobot :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the raw source node, so fields not mapped to properties can still be read from it;
    /// objects built with the value constructor leave it null.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Each braced block handles one key, and the blocks run top to bottom, so the first bad key
    /// decides which field the exception comes from. For example, {"ID":"7",...} fails here because
    /// "7" is a JSON string, not a number.
    /// </summary>
    public EventPartnerRobot(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];  }
        { var __json0 = _json["PointsRange"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } PointsRange = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  PointsRange.Add(__v0); }   }
        { var __json0 = _json["RobotPointsRange"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotPointsRange = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  RobotPointsRange.Add(__v0); }   }
        { var __json0 = _json["RobotPointsRangeWeight"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotPointsRangeWeight = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  RobotPointsRangeWeight.Add(__v0); }   }
        { var __json0 = _json["RobotPointsPerTime"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotPointsPerTime = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  RobotPointsPerTime.Add(__v0); }   }
        { var __json0 = _json["RobotPointsTimeInterval"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } RobotPointsTimeInterval = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  RobotPointsTimeInterval.Add(__v0); }   }
        // Assigned only after every check above has passed, so a non-null json always means all
        // properties were filled from it.
        json = _json;
    }

    /// <summary>
    /// Stores each argument as given, with no type or range checks. The lists are kept by
    /// reference, so later changes to a passed-in list show through these properties.
    /// </summary>
    public EventPartnerRobot(int ID, int Weight, System.Collections.Generic.List<float> PointsRange, System.Collections.Generic.List<float> RobotPointsRange, System.Collections.Generic.List<int> RobotPointsRangeWeight, System.Collections.Generic.List<float> RobotPointsPerTime, System.Collections.Generic.List<int> RobotPointsTimeInterval ) 
    {
        this.ID = ID;
        this.Weight = Weight;
        this.PointsRange = PointsRange;
        this.RobotPointsRange = RobotPointsRange;
        this.RobotPointsRangeWeight = RobotPointsRangeWeight;
        this.RobotPointsPerTime = RobotPointsPerTime;
        this.RobotPointsTimeInterval = RobotPointsTimeInterval;
    }

    /// <summary>
    /// Static entry point that forwards to the JSON constructor and throws the same exceptions.
    /// </summary>
    public static EventPartnerRobot DeserializeEventPartnerRobot(SimpleJSON.JSONNode _json)
    {
        return new EventPartnerRobot(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    ///权重
    /// </summary>
    public int Weight { get; private set; }
    /// <summary>
    /// The private setter stops callers from replacing the list, but the list itself is still a
    /// mutable List&lt;float&gt;.
    /// </summary>
    public System.Collections.Generic.List<float> PointsRange { get; private set; }
    public System.Collections.Generic.List<float> RobotPointsRange { get; private set; }
    /// <summary>
    ///得分随机范围随机权重
    /// </summary>
    public System.Collections.Generic.List<int> RobotPointsRangeWeight { get; private set; }
    public System.Collections.Generic.List<float> RobotPointsPerTime { get; private set; }
    /// <summary>
    ///随机得分的曲线，获取随机得分的时间间隔
    /// </summary>
    public System.Collections.Generic.List<int> RobotPointsTimeInterval { get; private set; }
    public const int __ID__ = 1576684060;
    /// <summary>
    /// Reports the fixed __ID__ constant declared above.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty body: this type reads nothing from _tables.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Builds a flat text form in declaration order, with a comma after every field. For example,
    /// ID 3 and Weight 10 start as "{ ID:3,Weight:10,PointsRange:" and continue with the list texts
    /// from CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Weight:" + Weight + ","
        + "PointsRange:" + Bright.Common.StringUtil.CollectionToString(PointsRange) + ","
        + "RobotPointsRange:" + Bright.Common.StringUtil.CollectionToString(RobotPointsRange) + ","
        + "RobotPointsRangeWeight:" + Bright.Common.StringUtil.CollectionToString(RobotPointsRangeWeight) + ","
        + "RobotPointsPerTime:" + Bright.Common.StringUtil.CollectionToString(RobotPointsPerTime) + ","
        + "RobotPointsTimeInterval:" + Bright.Common.StringUtil.CollectionToString(RobotPointsTimeInterval) + ","
        + "}";
    }
}
}
