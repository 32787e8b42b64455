/*
 * Holds one avatar row with an ID, a sort value and an avatar string, read from JSON with type
 * checks. It has no references or localized text, so its Resolve and TranslateText do nothing.
 */
namespace cfg {
public sealed class UserAvatar :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// ID and SortID must be numbers and Avatar a string; any other node kind, or a missing key,
    /// throws SerializationException.
    /// </summary>
    public UserAvatar(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["SortID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SortID = (int)_json["SortID"]; }
        { if(!_json["Avatar"].IsString) { throw new Bright.Serialization.SerializationException(); }  Avatar = (string)_json["Avatar"]; }
        
        // Only this constructor keeps the source node; rows made from plain values leave it null.
        json = _json;
    }

    public UserAvatar(int ID, int SortID, string Avatar ) 
    {
        this.ID = ID;
        this.SortID = SortID;
        this.Avatar = Avatar;
    }

    public static UserAvatar DeserializeUserAvatar(SimpleJSON.JSONNode _json)
    {
        return new cfg.UserAvatar(_json);
    }

    public int ID { get; private set; }
    public int SortID { get; private set; }
    public string Avatar { get; private set; }
    /// <summary>
    /// Identifier returned by GetTypeId for this type.
    /// </summary>
    public const int __ID__ = -1223347932;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty because no field refers to another table.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty because Avatar is read as a plain string, not a localized entry.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "SortID:" + SortID + ","
        + "Avatar:" + Avatar + ","
        + "}";
    }
}
}
