/*
 * Subclass of FishingEventType whose StartTime and EndTime are both integers, unlike the string
 * StartTime in Cycle.
 */
namespace cfg
{
public sealed class Daily :  FishingEventType 
{
    /// <summary>
    /// Both values must be JSON numbers. Nothing checks that StartTime is below EndTime, so a row
    /// with 20 and 4 is accepted as read.
    /// </summary>
    public Daily(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["StartTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } StartTime = (int)_json["StartTime"]; }
        { if(!_json["EndTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } EndTime = (int)_json["EndTime"]; }
        json = _json;
    }

    public Daily(int StartTime, int EndTime ) : base() 
    {
        this.StartTime = StartTime;
        this.EndTime = EndTime;
    }

    public static Daily DeserializeDaily(SimpleJSON.JSONNode _json)
    {
        return new cfg.Daily(_json);
    }

    public int StartTime { get; private set; }
    public int EndTime { get; private set; }

    public const int __ID__ = 65793529;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Both overrides only call the base and add no handling of their own.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "StartTime:" + StartTime + ","
        + "EndTime:" + EndTime + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
