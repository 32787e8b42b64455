/*
 * Holds an integer ID and a Frame string, read from a SimpleJSON node after checking each value's
 * JSON type, or supplied as arguments. ID is read first, so a bad ID throws before Frame is
 * examined.
 */
namespace cfg
{
public sealed class ClubFrame :  Bright.Config.BeanBase 
{
    public ClubFrame(SimpleJSON.JSONNode _json)  
    {
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["Frame"].IsString) { throw new  Bright.Serialization.SerializationException();  }  Frame = (string)_json["Frame"];
        json = _json;
    }

    public ClubFrame(int ID, string Frame ) 
    {
        this.ID = ID;
        this.Frame = Frame;
    }

    public static ClubFrame DeserializeClubFrame(SimpleJSON.JSONNode _json)
    {
        return new cfg.ClubFrame(_json);
    }

    public int ID { get; private set; }
    public string Frame { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 2037102135;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Produces text like "{ ID:1,Frame:x,}", with the string inserted unquoted and a comma
        // after the last field.
        return "{ "
        + "ID:" + ID + ","
        + "Frame:" + Frame + ","
        + "}";
    }
}
}
