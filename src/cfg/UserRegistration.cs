/*
 * A FishingEventType variant that adds numeric StartTime and EndTime fields. Its JSON constructor
 * lets the base class read the node first and then validates its own two fields. Resolve and
 * TranslateText only delegate to the base.
 */
namespace cfg {
public sealed class UserRegistration :  FishingEventType 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// base(_json) runs before this body, so base fields are read and validated first. StartTime
    /// and EndTime must then be numbers, or SerializationException is thrown.
    /// </summary>
    public UserRegistration(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["StartTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StartTime = (int)_json["StartTime"]; }
        { if(!_json["EndTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EndTime = (int)_json["EndTime"]; }
        
        json = _json;
    }

    /// <summary>
    /// This constructor implicitly calls the parameterless base constructor, so base fields keep
    /// whatever that constructor sets, and json stays null.
    /// </summary>
    public UserRegistration(int StartTime, int EndTime ) 
    {
        this.StartTime = StartTime;
        this.EndTime = EndTime;
    }

    public static UserRegistration DeserializeUserRegistration(SimpleJSON.JSONNode _json)
    {
        return new cfg.UserRegistration(_json);
    }

    /// <summary>
    /// StartTime
    /// </summary>
    public int StartTime { get; private set; }
    /// <summary>
    /// EndTime
    /// </summary>
    public int EndTime { get; private set; }
    /// <summary>
    /// The new modifier hides the base constant, so GetTypeId reports this subtype's own
    /// identifier.
    /// </summary>
    public new const int __ID__ = 1328026692;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Adds nothing of its own because neither StartTime nor EndTime refers to another table.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Prints only the two fields declared here, not those of the base class.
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
