namespace cfg
{
/// <summary>
/// One Invite row (邀请), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class Invite :  Bright.Config.BeanBase 
{
    public Invite(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["NumInvite"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NumInvite = (int)_json["NumInvite"];
        if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];
        if(!_json["GiftIcon"].IsString) { throw new Bright.Serialization.SerializationException(); }  GiftIcon = (string)_json["GiftIcon"];
    }

    public static Invite DeserializeInvite(SimpleJSON.JSONNode _json)
    {
        return new Invite(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// Link invites needed for this tier's reward
    /// </summary>
    public int NumInvite { get; private set; }
    public int DropID { get; private set; }
    /// <summary>
    /// Icon of the tier's gift; empty to show the drop's item
    /// </summary>
    public string GiftIcon { get; private set; }

    public const int __ID__ = 1854883432;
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
        + "NumInvite:" + NumInvite + ","
        + "DropID:" + DropID + ","
        + "GiftIcon:" + GiftIcon + ","
        + "}";
    }
}

}
