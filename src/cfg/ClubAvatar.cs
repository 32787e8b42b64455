/*
 * Holds an integer ID paired with an Avatar string, read from a SimpleJSON node with a type check
 * on each or passed in directly. The string's content is not checked, so an empty value is
 * accepted; a non-string Avatar, such as a number, throws SerializationException.
 */
namespace cfg
{
public sealed class ClubAvatar :  Bright.Config.BeanBase 
{
    public ClubAvatar(SimpleJSON.JSONNode _json)  
    {
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["Avatar"].IsString) { throw new  Bright.Serialization.SerializationException();  }  Avatar = (string)_json["Avatar"];
        json = _json;
    }

    public ClubAvatar(int ID, string Avatar ) 
    {
        this.ID = ID;
        this.Avatar = Avatar;
    }

    public static ClubAvatar DeserializeClubAvatar(SimpleJSON.JSONNode _json)
    {
        return new cfg.ClubAvatar(_json);
    }

    public int ID { get; private set; }
    public string Avatar { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = -1413788209;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// For ID 4 and Avatar "a" the result is "{ ID:4,Avatar:a,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Avatar:" + Avatar + ","
        + "}";
    }
}
}
