/*
 * Reads a count and two bonus values from a JSON node. All three must be numbers, or
 * SerializationException is thrown.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;





namespace cfg
{
public sealed class RodLevelupStats :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Both bonuses are converted to float, so values needing more precision than float holds are
    /// rounded.
    /// </summary>
    public RodLevelupStats(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Count"].IsNumber) { throw new SerializationException(); }  Count = (int)_json["Count"]; }
        { if(!_json["PointBonus"].IsNumber) { throw new SerializationException(); }  PointBonus = (float)_json["PointBonus"]; }
        { if(!_json["CashBonus"].IsNumber) { throw new SerializationException(); }  CashBonus = (float)_json["CashBonus"]; }
    json = _json;
    }

    /// <summary>
    /// Sets no json node and performs no range checks on the bonuses.
    /// </summary>
    public RodLevelupStats(int Count, float PointBonus, float CashBonus ) 
    {
        this.Count = Count;
        this.PointBonus = PointBonus;
        this.CashBonus = CashBonus;
    }

    public static RodLevelupStats DeserializeRodLevelupStats(JSONNode _json)
    {
        return new cfg.RodLevelupStats(_json);
    }

    public int Count { get; private set; }
    public float PointBonus { get; private set; }
    public float CashBonus { get; private set; }
    

    public const int __ID__ = -963565049;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }
    
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The floats are appended with default formatting, which uses the current culture's
        // decimal separator.
        return "{ "
        + "Count:" + Count + ","
        + "PointBonus:" + PointBonus + ","
        + "CashBonus:" + CashBonus + ","
        + "}";
    }
}
}
