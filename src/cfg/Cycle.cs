/*
 * Subclass of FishingEventType that holds StartTime as a string, plus two integer second counts,
 * EndSec and CycleSec.
 */
namespace cfg
{
public sealed class Cycle :  FishingEventType 
{
    /// <summary>
    /// The base constructor reads the same node first. Then StartTime must pass IsString, while
    /// EndSec and CycleSec must pass IsNumber. StartTime is stored unparsed, so its format is not
    /// checked here.
    /// </summary>
    public Cycle(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["StartTime"].IsString) { throw new Bright.Serialization.SerializationException(); } StartTime = (string)_json["StartTime"]; }
        { if(!_json["EndSec"].IsNumber) { throw new Bright.Serialization.SerializationException(); } EndSec = (int)_json["EndSec"]; }
        { if(!_json["CycleSec"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CycleSec = (int)_json["CycleSec"]; }
        json = _json;
    }

    /// <summary>
    /// Uses the base's parameterless constructor and leaves json null.
    /// </summary>
    public Cycle(string StartTime, int EndSec, int CycleSec ) : base() 
    {
        this.StartTime = StartTime;
        this.EndSec = EndSec;
        this.CycleSec = CycleSec;
    }

    public static Cycle DeserializeCycle(SimpleJSON.JSONNode _json)
    {
        return new cfg.Cycle(_json);
    }

    public string StartTime { get; private set; }
    public int EndSec { get; private set; }
    public int CycleSec { get; private set; }

    public const int __ID__ = 65579206;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolve and TranslateText only forward to FishingEventType, because this class adds nothing
    /// to resolve or translate.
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
        + "EndSec:" + EndSec + ","
        + "CycleSec:" + CycleSec + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
