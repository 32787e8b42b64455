/*
 * Reads one IAPItemList row: an integer ID, three strings for the product and trade, a float
 * PaymentAmount, and two integer amounts. Each value must be present with the right JSON type. The
 * first mismatch throws SerializationException, and no row is created.
 */
namespace cfg
{
/// <summary>
/// One IAPItemList row (内购商品), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class IAPItemList :  Bright.Config.BeanBase 
{
    public IAPItemList(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["ProductId1"].IsString) { throw new Bright.Serialization.SerializationException(); }  ProductId1 = _json["ProductId1"];
        if(!_json["TradeName"].IsString) { throw new Bright.Serialization.SerializationException(); }  TradeName = _json["TradeName"];
        if(!_json["TradeType"].IsString) { throw new Bright.Serialization.SerializationException(); }  TradeType = _json["TradeType"];
        // PaymentAmount is the only float in the row: its JSON number is cast to float, while
        // CostToken and VIPPoint are cast to int.
        if(!_json["PaymentAmount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PaymentAmount = (float)_json["PaymentAmount"];
        if(!_json["CostToken"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CostToken = (int)_json["CostToken"];
        if(!_json["VIPPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VIPPoint = (int)_json["VIPPoint"];
    }

    public static IAPItemList DeserializeIAPItemList(SimpleJSON.JSONNode _json)
    {
        return new IAPItemList(_json);
    }

    public int ID { get; private set; }
    public string ProductId1 { get; private set; }
    public string TradeName { get; private set; }
    public string TradeType { get; private set; }
    public float PaymentAmount { get; private set; }
    public int CostToken { get; private set; }
    public int VIPPoint { get; private set; }

    public const int __ID__ = 834447583;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    /// <summary>
    /// PaymentAmount is joined into the string with float.ToString, which uses the current culture,
    /// so the decimal separator in this output can change with culture.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "ProductId1:" + ProductId1 + ","
        + "TradeName:" + TradeName + ","
        + "TradeType:" + TradeType + ","
        + "PaymentAmount:" + PaymentAmount + ","
        + "CostToken:" + CostToken + ","
        + "VIPPoint:" + VIPPoint + ","
        + "}";
    }
}

}
