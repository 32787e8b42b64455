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
    }

    public static Invite DeserializeInvite(SimpleJSON.JSONNode _json)
    {
        return new Invite(_json);
    }

    public int ID { get; private set; }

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
        + "}";
    }
}

}
