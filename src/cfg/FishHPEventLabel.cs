/*
 * Holds one timed HP event step read from JSON: a delay, an event type, a parameter and an
 * execution time, each of which must be a JSON number.
 */
namespace cfg;

public sealed class FishHPEventLabel :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishHPEventLabel(SimpleJSON.JSONNode _json) 
    {
        // DelayTime is read first. The EventType block after this line casts the integer straight
        // to FishHPEventType. A C# enum cast accepts any int, so a value with no named member
        // still loads.
        if (!_json["DelayTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DelayTime = (float)_json["DelayTime"];
        { if(!_json["EventType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } EventType = (FishHPEventType)_json["EventType"].AsInt; }
        if (!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Param = (float)_json["Param"];
        if (!_json["ExecuteTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExecuteTime = (float)_json["ExecuteTime"];
        json = _json;
    }

    /// <summary>
    /// Value constructor for records built in code; it checks nothing and leaves json null.
    /// </summary>
    public FishHPEventLabel(float DelayTime, cfg.FishHPEventType EventType, float Param, float ExecuteTime) 
    {
        this.DelayTime = DelayTime;
        this.EventType = EventType;
        this.Param = Param;
        this.ExecuteTime = ExecuteTime;
    }

    public static FishHPEventLabel DeserializeFishHPEventLabel(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishHPEventLabel(_json);
    }

    public float DelayTime { get; private set; }
    public cfg.FishHPEventType EventType { get; private set; }
    public float Param { get; private set; }
    public float ExecuteTime { get; private set; }
    
    public const int __ID__ = 1184194074;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolve and TranslateText have nothing to do here; FishHPEvent still calls them on each
    /// label.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "DelayTime:" + DelayTime + ","
        + "EventType:" + EventType + ","
        + "Param:" + Param + ","
        + "ExecuteTime:" + ExecuteTime + ","
        + "}";
    }
}
