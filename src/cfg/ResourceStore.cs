/*
 * Holds one row of eight numeric fields read from a JSON node, seven as int and Discount as float.
 * The JSON constructor checks and assigns them in source order and keeps the node in json. The
 * value constructor assigns the same eight fields directly and leaves json unset. Resolve and
 * TranslateText are empty, since no field here points into another table or carries localized
 * text.
 */
namespace cfg
{
public sealed class ResourceStore :  Bright.Config.BeanBase 
{
    public ResourceStore(SimpleJSON.JSONNode _json) 
    {
        // Each check only tests IsNumber. A field that is absent or of another JSON type throws
        // SerializationException, which discards the half-filled object. A fractional value such
        // as 2.5 passes the check and is then converted by the int cast.
        if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Id = (int)_json["Id"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Type = (int)_json["Type"];
        if(!_json["IsShow"].IsNumber) { throw new Bright.Serialization.SerializationException(); } IsShow = (int)_json["IsShow"];
        if(!_json["Discount"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Discount = (float)_json["Discount"];
        if(!_json["Price"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Price = (int)_json["Price"];
        if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ItemID = (int)_json["ItemID"];
        if(!_json["Number"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Number = (int)_json["Number"];
        if(!_json["Value"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Value = (int)_json["Value"];
        // Only this constructor stores the source node; the value constructor leaves json null.
        json = _json;
    }

    public ResourceStore(int Id, int Type, int IsShow, float Discount, int Price, int ItemID, int Number, int Value ) 
    {
        this.Id = Id;
        this.Type = Type;
        this.IsShow = IsShow;
        this.Discount = Discount;
        this.Price = Price;
        this.ItemID = ItemID;
        this.Number = Number;
        this.Value = Value;
    }

    public static ResourceStore DeserializeResourceStore(SimpleJSON.JSONNode _json)
    {
        return new ResourceStore(_json);
    }

    public int Id { get; private set; }
    public int Type { get; private set; }
    public int IsShow { get; private set; }
    public float Discount { get; private set; }
    public int Price { get; private set; }
    public int ItemID { get; private set; }
    public int Number { get; private set; }
    public int Value { get; private set; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1767492947;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Discount is concatenated as a float, which formats with the current culture, so 0.5 may
        // print as "0,5".
        return "{ "
        + "Id:" + Id + ","
        + "Type:" + Type + ","
        + "IsShow:" + IsShow + ","
        + "Discount:" + Discount + ","
        + "Price:" + Price + ","
        + "ItemID:" + ItemID + ","
        + "Number:" + Number + ","
        + "Value:" + Value + ","
        + "}";
    }
}
}
