/*
 * Reads one heist item row: the integers ID, Type and RewardID and a string Icon. Each must be
 * present with that JSON type, or the constructor throws SerializationException.
 */
namespace cfg
{
/// <summary>
/// One HeistItem row (抢劫物品), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class HeistItem :  Bright.Config.BeanBase 
{
    public HeistItem(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        // RewardID is stored as a plain int. Resolve is empty, so nothing in this class looks it
        // up in another table.
        if(!_json["RewardID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RewardID = (int)_json["RewardID"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = _json["Icon"];
    }

    public static HeistItem DeserializeHeistItem(SimpleJSON.JSONNode _json)
    {
        return new HeistItem(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public int RewardID { get; private set; }
    public string Icon { get; private set; }

    public const int __ID__ = 1929257786;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    /// <summary>
    /// Every field appears in the output, each followed by a comma, the last one included.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "RewardID:" + RewardID + ","
        + "Icon:" + Icon + ","
        + "}";
    }
}

}
