/*
 * Holds a single integer ID read from a SimpleJSON node; if ID is not a JSON number,
 * SerializationException is thrown.
 */
namespace cfg
{
public sealed class AirDropGameplay :  Bright.Config.BeanBase 
{
    public AirDropGameplay(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        json = _json;
    }

    /// <summary>
    /// This constructor sets ID only; json stays null.
    /// </summary>
    public AirDropGameplay(int ID ) 
    {
        this.ID = ID;
    }

    public static AirDropGameplay DeserializeAirDropGameplay(SimpleJSON.JSONNode _json)
    {
        return new cfg.AirDropGameplay(_json);
    }

    public int ID { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 1749723263;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// With ID 5 this returns "{ ID:5,}", keeping the trailing comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "}";
    }
}
}
