/*
 * Extends FishingEventType with two integers, StartTime and EndTime, read from the JSON node after
 * the base constructor has received that same node. Resolve and TranslateText pass straight to the
 * base class, and ToString prints only these two fields.
 */
using Bright.Serialization;

namespace cfg
{
public sealed class FixedTime : cfg.FishingEventType
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// No check relates the two values, so EndTime may be less than or equal to StartTime; a
    /// fractional number passes IsNumber and is cast to int.
    /// </summary>
    public FixedTime(SimpleJSON.JSONNode _json)  : base(_json) 
    {
        { if(!_json["StartTime"].IsNumber) { throw new SerializationException(); } StartTime = (int)_json["StartTime"]; }
        { if(!_json["EndTime"].IsNumber) { throw new SerializationException(); } EndTime = (int)_json["EndTime"]; }
        json = _json;
    }

    public FixedTime(int StartTime, int EndTime ) : base() {
        this.StartTime = StartTime;
        this.EndTime = EndTime;
    }

    public static FixedTime DeserializeFixedTime(SimpleJSON.JSONNode _json)
    {
        return new cfg.FixedTime(_json);
    }

    public int StartTime { get; private set; }
    public int EndTime { get; private set; }
   
    public const int __ID__ = -1543506879;
    public override int GetTypeId() => __ID__;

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
}

}
