/*
 * Describes one step by ID, with two float timings and two integer counts. It is built either from
 * validated JSON or from typed values. The object itself never checks how the timings or counts
 * relate to each other.
 */
namespace cfg
{
public sealed class ConstructionStep :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The five keys are read in the order ID, StartTime, PlayTime, BuildRequired, FixRequired, and
    /// the first value failing IsNumber throws SerializationException. There is no range check, so
    /// negative or zero values pass through unchanged.
    /// </summary>
    public ConstructionStep(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"]; }
        { if(!_json["StartTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } StartTime = (float)_json["StartTime"]; }
        { if(!_json["PlayTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } PlayTime = (float)_json["PlayTime"]; }
        { if(!_json["BuildRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); } BuildRequired = (int)_json["BuildRequired"]; }
        { if(!_json["FixRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); } FixRequired = (int)_json["FixRequired"]; }
        // Reached only when all five reads succeed.
        json = _json;
    }

    /// <summary>
    /// Stores the arguments as given, without validation, and leaves json null.
    /// </summary>
    public ConstructionStep(int ID, float StartTime, float PlayTime, int BuildRequired, int FixRequired ) 
    {
        this.ID = ID;
        this.StartTime = StartTime;
        this.PlayTime = PlayTime;
        this.BuildRequired = BuildRequired;
        this.FixRequired = FixRequired;
    }

    public static ConstructionStep DeserializeConstructionStep(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionStep(_json);
    }

    public int ID { get; private set; }
    public float StartTime { get; private set; }
    public float PlayTime { get; private set; }
    public int BuildRequired { get; private set; }
    public int FixRequired { get; private set; }

    public const int __ID__ = 2146238301;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "StartTime:" + StartTime + ","
        + "PlayTime:" + PlayTime + ","
        + "BuildRequired:" + BuildRequired + ","
        + "FixRequired:" + FixRequired + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
