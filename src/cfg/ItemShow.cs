namespace cfg
{
/// <summary>
/// One ItemShow row (物品展示), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class ItemShow :  Bright.Config.BeanBase 
{
    public ItemShow(SimpleJSON.JSONNode _json)
    {
        if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"];
        if(!_json["Fx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fx = _json["Fx"];
    }

    public static ItemShow DeserializeItemShow(SimpleJSON.JSONNode _json)
    {
        return new ItemShow(_json);
    }

    public int Id { get; private set; }
    public string Fx { get; private set; }

    public const int __ID__ = 1994128283;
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
        + "Id:" + Id + ","
        + "Fx:" + Fx + ","
        + "}";
    }
}

}
