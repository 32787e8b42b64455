/*
 * Holds a weekly event entry that extends FishingEventType. The JSON constructor runs the base
 * constructor on the same node first, then requires StartTime and EndTime to be numbers and throws
 * SerializationException otherwise. Resolve and TranslateText only pass through to the base, and
 * the class declares no json field of its own.
 */
namespace cfg
{
/// <summary>
/// 每周武器活动
/// </summary>
public sealed class Weekly :  FishingEventType 
{
    public Weekly(SimpleJSON.JSONNode _json) : base(_json) 
    {
        if (!_json["StartTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StartTime = (int)_json["StartTime"];
        if (!_json["EndTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EndTime = (int)_json["EndTime"];
    }

    /// <summary>
    /// Implicitly runs the base type's parameterless constructor, then sets only the two times.
    /// </summary>
    public Weekly(int StartTime, int EndTime ) 
    {
        this.StartTime = StartTime;
        this.EndTime = EndTime;
    }

    public static Weekly DeserializeWeekly(SimpleJSON.JSONNode _json)
    {
        return new Weekly(_json);
    }

    /// <summary>
    /// 开始时间
    /// </summary>
    public int StartTime { get; private set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    public int EndTime { get; private set; }

    public const int __ID__ = -1707840351;
    public override int GetTypeId() => __ID__;

    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Prints only StartTime and EndTime; fields of the base type do not appear.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "StartTime:" + StartTime + ","
        + "EndTime:" + EndTime + ","
        + "}";
    }
}
}
