/*
 * Links a Day number and a LevelRequired threshold with a StartTime and EndTime pair and a BuffID,
 * all integers. The values come from checked JSON or from typed arguments.
 */
namespace cfg
{
public sealed class DailyBuffTrigger :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads Day, LevelRequired, StartTime, EndTime and BuffID in that order, and the first
    /// non-number throws SerializationException. The values are not compared with one another, so
    /// an EndTime before StartTime, or a zero Day, is kept.
    /// </summary>
    public DailyBuffTrigger(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Day"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Day = (int)_json["Day"]; }
        { if(!_json["LevelRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); } LevelRequired = (int)_json["LevelRequired"]; }
        { if(!_json["StartTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } StartTime = (int)_json["StartTime"]; }
        { if(!_json["EndTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } EndTime = (int)_json["EndTime"]; }
        { if(!_json["BuffID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } BuffID = (int)_json["BuffID"]; }
        // Assigned only after all five reads succeed.
        json = _json;
    }

    public DailyBuffTrigger(int Day, int LevelRequired, int StartTime, int EndTime, int BuffID ) 
    {
        this.Day = Day;
        this.LevelRequired = LevelRequired;
        this.StartTime = StartTime;
        this.EndTime = EndTime;
        this.BuffID = BuffID;
    }

    public static DailyBuffTrigger DeserializeDailyBuffTrigger(SimpleJSON.JSONNode _json)
    {
        return new cfg.DailyBuffTrigger(_json);
    }

    public int Day { get; private set; }
    public int LevelRequired { get; private set; }
    public int StartTime { get; private set; }
    public int EndTime { get; private set; }
    public int BuffID { get; private set; }

    public const int __ID__ = -2136564180;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty hooks: BuffID stays a plain integer and is not resolved here to a row of another
    /// table.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Day:" + Day + ","
        + "LevelRequired:" + LevelRequired + ","
        + "StartTime:" + StartTime + ","
        + "EndTime:" + EndTime + ","
        + "BuffID:" + BuffID + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
