/*
 * Holds one small record of ID, Index and Duration read from JSON, where each field must be a
 * number. Like the other beans, it also has an unchecked value constructor, a static Deserialize
 * wrapper, and empty Resolve and TranslateText.
 */
namespace cfg;

public sealed class FishHurt :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishHurt(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["Index"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Index = (int)_json["Index"];
        // Duration keeps fractions such as 0.25, whereas ID and Index go through the int
        // conversion.
        if (!_json["Duration"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Duration = (float)_json["Duration"];
        json = _json;
    }

    /// <summary>
    /// Stores the three values without checks; json stays null.
    /// </summary>
    public FishHurt(int ID, int Index, float Duration) 
    {
        this.ID = ID;
        this.Index = Index;
        this.Duration = Duration;
    }

    public static FishHurt DeserializeFishHurt(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishHurt(_json);
    }

    public int ID { get; private set; }
    public int Index { get; private set; }
    /// <summary>
    /// 受损时间（秒）
    /// </summary>
    public float Duration { get; private set; }
    
    public const int __ID__ = -468062553;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints like "{ ID:1,Index:2,Duration:0.5,}", with a trailing comma before the brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Index:" + Index + ","
        + "Duration:" + Duration + ","
        + "}";
    }
}
