/*
 * Pairs an integer ID with a Frame string, either type-checked from a SimpleJSON node in that
 * order or assigned from arguments. A wrong JSON type in either field throws
 * SerializationException, and json is set only after both reads succeed.
 */
namespace cfg
{
public sealed class ClubEmoji :  Bright.Config.BeanBase 
{
    public ClubEmoji(SimpleJSON.JSONNode _json)  
    {
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["Frame"].IsString) { throw new  Bright.Serialization.SerializationException();  }  Frame = (string)_json["Frame"];
        json = _json;
    }

    /// <summary>
    /// This constructor performs no checks, so Frame may be null here, in which case ToString
    /// prints "Frame:,".
    /// </summary>
    public ClubEmoji(int ID, string Frame ) 
    {
        this.ID = ID;
        this.Frame = Frame;
    }

    public static ClubEmoji DeserializeClubEmoji(SimpleJSON.JSONNode _json)
    {
        return new cfg.ClubEmoji(_json);
    }

    public int ID { get; private set; }
    public string Frame { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 2036043024;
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
        + "Frame:" + Frame + ","
        + "}";
    }
}
}
