/*
 * Holds one row of the robot rule table: a filler rank list, maximum and starting points,
 * per-interval point increments with their probabilities, a multiplier and a random range. The
 * JSON constructor validates fields in order and throws SerializationException at the first
 * mismatch. It reads PointAddedProb elements and RandomRange as float, and all other values as
 * int. The value constructor stores values as given. Resolve and TranslateText do nothing.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 机器人规则配置
/// </summary>
public sealed class RankRobot : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for rows made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public RankRobot(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        { var __json0 = _json["FillerRank"]; if (!__json0.IsArray) { throw new SerializationException(); } FillerRank = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   FillerRank.Add(__v0); }   }
        // MaxPoint and OriginPoint are read independently; nothing here checks that OriginPoint
        // stays within MaxPoint.
        if (!_json["MaxPoint"].IsNumber) { throw new SerializationException(); }  MaxPoint = ((int)_json["MaxPoint"]);
        if (!_json["OriginPoint"].IsNumber) { throw new SerializationException(); }  OriginPoint = ((int)_json["OriginPoint"]);
        { var __json0 = _json["PointAddedPerInterval"]; if (!__json0.IsArray) { throw new SerializationException(); } PointAddedPerInterval = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   PointAddedPerInterval.Add(__v0); }   }
        { var __json0 = _json["PointAddedProb"]; if (!__json0.IsArray) { throw new SerializationException(); } PointAddedProb = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((float)__e0);   PointAddedProb.Add(__v0); }   }
        // PointAddedMultiple is read as an int, while RandomRange on the next line is read as a
        // float.
        if (!_json["PointAddedMultiple"].IsNumber) { throw new SerializationException(); }  PointAddedMultiple = ((int)_json["PointAddedMultiple"]);
        // The float conversion keeps a fractional value such as 0.15 instead of reducing it to a
        // whole number.
        if (!_json["RandomRange"].IsNumber) { throw new SerializationException(); }  RandomRange = ((float)_json["RandomRange"]);
        // PointAddedPerInterval and PointAddedProb are parsed as separate lists. Nothing here
        // checks that they have the same length or that the probabilities fall in any range or sum
        // to any total.
        this.json = _json;
    }

    /// <summary>
    /// Skips all checks and keeps the three lists by reference, so the caller's lists and this row
    /// share the same instances.
    /// </summary>
    public RankRobot(int ID, System.Collections.Generic.List<int> FillerRank, int MaxPoint, int OriginPoint, System.Collections.Generic.List<int> PointAddedPerInterval, System.Collections.Generic.List<float> PointAddedProb, int PointAddedMultiple, float RandomRange )
    {
        this.ID = ID;
        this.FillerRank = FillerRank;
        this.MaxPoint = MaxPoint;
        this.OriginPoint = OriginPoint;
        this.PointAddedPerInterval = PointAddedPerInterval;
        this.PointAddedProb = PointAddedProb;
        this.PointAddedMultiple = PointAddedMultiple;
        this.RandomRange = RandomRange;
    }

    public static RankRobot DeserializeRankRobot(SimpleJSON.JSONNode _json)
    {
        return new cfg.RankRobot(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 机器人填充范围
    /// </summary>
    public System.Collections.Generic.List<int> FillerRank { get; private set; }
    /// <summary>
    /// 最高积分
    /// </summary>
    public int MaxPoint { get; private set; }
    /// <summary>
    /// 初始积分
    /// </summary>
    public int OriginPoint { get; private set; }
    /// <summary>
    /// 每次添加积分值
    /// </summary>
    public System.Collections.Generic.List<int> PointAddedPerInterval { get; private set; }
    /// <summary>
    /// 每次积分添加概率
    /// </summary>
    public System.Collections.Generic.List<float> PointAddedProb { get; private set; }
    /// <summary>
    /// 每次计算量
    /// </summary>
    public int PointAddedMultiple { get; private set; }
    /// <summary>
    /// 随机区间
    /// </summary>
    public float RandomRange { get; private set; }
    

    public const int __ID__ = 1350109566;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No ids in this row are linked, and _tables is not read.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Float values are converted to text using the current culture's default formatting.
        return "{ "
        + "ID:" + ID + ","
        + "FillerRank:" + Bright.Common.StringUtil.CollectionToString(FillerRank) + ","
        + "MaxPoint:" + MaxPoint + ","
        + "OriginPoint:" + OriginPoint + ","
        + "PointAddedPerInterval:" + Bright.Common.StringUtil.CollectionToString(PointAddedPerInterval) + ","
        + "PointAddedProb:" + Bright.Common.StringUtil.CollectionToString(PointAddedProb) + ","
        + "PointAddedMultiple:" + PointAddedMultiple + ","
        + "RandomRange:" + RandomRange + ","
        + "}";
    }
}

}
