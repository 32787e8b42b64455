/*
 * Serves as the abstract base and factory for fishing event timing kinds. It chooses among seven
 * concrete subclasses by the $type string in the JSON.
 */
namespace cfg
{
public abstract class FishingEventType :  Bright.Config.BeanBase 
{
    public FishingEventType(SimpleJSON.JSONNode _json) 
    {
        json = _json;
    }

    public FishingEventType() 
    {
    }

    public static FishingEventType DeserializeFishingEventType(SimpleJSON.JSONNode _json)
    {
        // Each subclass receives the whole node, $type included. An unrecognized or absent $type,
        // or one that differs only in letter case, throws SerializationException.
        switch((string)_json["$type"])
        {
           case "Forever" : return new cfg.Forever(_json);
           case "LimitedTime" : return new cfg.LimitedTime(_json);
           case "UserRegistration" : return new cfg.UserRegistration(_json);
           case "Weekly" : return new cfg.Weekly(_json);
           case "Daily" : return new cfg.Daily(_json);
           case "FixedTime" : return new cfg.FixedTime(_json);
           case "Cycle" : return new cfg.Cycle(_json);
           default : throw new Bright.Serialization.SerializationException();
        }
    }

    public virtual void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public virtual void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "}";
    }

    /// <summary>
    /// Set only by the JSON constructor; the parameterless constructor leaves it null.
    /// </summary>
    public SimpleJSON.JSONNode json;
}
}
