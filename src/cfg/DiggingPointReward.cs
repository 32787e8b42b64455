/*
 * Holds one row of the point-reward table: a quality, the points awarded for it, and a probability
 * value. The JSON constructor requires all three fields to be numbers and throws
 * SerializationException otherwise. PointProb is stored as read, with no range check, and nothing
 * in this class sums or normalizes the probabilities across rows.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 任务积分概率组表
/// </summary>
public sealed partial class DiggingPointReward : Bright.Config.BeanBase 
{
    public DiggingPointReward(JSONNode _json) 
    {
        { if(!_json["Quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_json["Quality"]; }
        { if(!_json["PointReward"].IsNumber) { throw new SerializationException(); }  PointReward = (int)_json["PointReward"]; }
        { if(!_json["PointProb"].IsNumber) { throw new SerializationException(); }  PointProb = (float)_json["PointProb"]; }
        // Kept only when the JSON constructor succeeds; the value constructor leaves json null.
        json = _json;
    }

    public DiggingPointReward(int Quality, int PointReward, float PointProb ) 
    {
        this.Quality = Quality;
        this.PointReward = PointReward;
        this.PointProb = PointProb;
    }

    public static DiggingPointReward DeserializeDiggingPointReward(JSONNode _json)
    {
        return new DiggingPointReward(_json);
    }

    /// <summary>
    /// 品质
    /// </summary>
    public int Quality { get; private set; }
    /// <summary>
    /// 对应宝箱品质获得的挖宝点数; 积分特殊奖励的积分
    /// </summary>
    public int PointReward { get; private set; }
    /// <summary>
    /// Read as a float straight from JSON; any numeric value is accepted.
    /// </summary>
    public float PointProb { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = -565446878;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Text is listed in field order, with a comma after the last field.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Quality:" + Quality + ","
        + "PointReward:" + PointReward + ","
        + "PointProb:" + PointProb + ","
        + "}";
    }
}
}
