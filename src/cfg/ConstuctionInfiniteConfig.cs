/*
 * Holds the single row of infinite-construction settings: a reset cost, a basic cost and a
 * return-point ratio. The JSON constructor checks that each field is a number and throws
 * SerializationException if it is not. It then keeps the source node in json. The value
 * constructor sets the three fields and leaves json null. Resolve and TranslateText do nothing,
 * because the row has no references or localized text.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 无限建造 Tid=1
/// </summary>
public sealed partial class ConstuctionInfiniteConfig : Bright.Config.BeanBase 
{
    public ConstuctionInfiniteConfig(JSONNode _json) 
    {
        { if(!_json["ResetCost"].IsNumber) { throw new SerializationException(); }  ResetCost = (int)_json["ResetCost"]; }
        { if(!_json["BasicCost"].IsNumber) { throw new SerializationException(); }  BasicCost = (int)_json["BasicCost"]; }
        { if(!_json["PerfectReturnPoint"].IsNumber) { throw new SerializationException(); }  PerfectReturnPoint = (float)_json["PerfectReturnPoint"]; }
        // Stored only after every field has parsed, so a row that fails validation keeps no node.
        json = _json;
    }

    public ConstuctionInfiniteConfig(int ResetCost, int BasicCost, float PerfectReturnPoint ) 
    {
        this.ResetCost = ResetCost;
        this.BasicCost = BasicCost;
        this.PerfectReturnPoint = PerfectReturnPoint;
    }

    /// <summary>
    /// The static factory that table classes call to build one row from a JSON node.
    /// </summary>
    public static ConstuctionInfiniteConfig DeserializeConstuctionInfiniteConfig(JSONNode _json)
    {
        return new ConstuctionInfiniteConfig(_json);
    }

    /// <summary>
    /// 无限建造信标重建花费的点数
    /// </summary>
    public int ResetCost { get; private set; }
    /// <summary>
    /// 无限建造的基础花费
    /// </summary>
    public int BasicCost { get; private set; }
    /// <summary>
    /// 建造完成返点的比例
    /// </summary>
    public float PerfectReturnPoint { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = 309196155;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Produces text like "{ ResetCost:5,BasicCost:10,PerfectReturnPoint:0.5,}", with a comma
        // after the last field.
        return "{ "
        + "ResetCost:" + ResetCost + ","
        + "BasicCost:" + BasicCost + ","
        + "PerfectReturnPoint:" + PerfectReturnPoint + ","
        + "}";
    }
}
}
