/*
 * Holds one shop product row: its ID, item type, linked in-app purchase ID, the virtual currency
 * ID and amount granted, a float discount ratio, a first-purchase gift value, an icon name and a
 * display tag. The JSON constructor maps underscored keys such as IAP_ID and FirstPurchase_Gift
 * onto properties without underscores. It throws SerializationException on a missing or mistyped
 * field. The nested TokenTyp class gives named values for Type.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class ShopToken :  Bright.Config.BeanBase 
{
    public ShopToken(SimpleJSON.JSONNode _json) 
    {
        // Value_More is the only numeric field read as float; all others are cast to int.
        if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; 
        if(!_json["Type"].IsNumber) { throw new SerializationException(); }  Type = (int)_json["Type"]; 
        if(!_json["IAP_ID"].IsNumber) { throw new SerializationException(); }  IAPID = (int)_json["IAP_ID"]; 
        if(!_json["TokenID"].IsNumber) { throw new SerializationException(); }  TokenID = (int)_json["TokenID"]; 
        if(!_json["Number"].IsNumber) { throw new SerializationException(); }  Number = (int)_json["Number"]; 
        if(!_json["Value_More"].IsNumber) { throw new SerializationException(); }  ValueMore = (float)_json["Value_More"]; 
        if(!_json["FirstPurchase_Gift"].IsNumber) { throw new SerializationException(); }  FirstPurchaseGift = (int)_json["FirstPurchase_Gift"]; 
        if(!_json["Product_Icon"].IsString) { throw new SerializationException(); }  ProductIcon = (string)_json["Product_Icon"]; 
        if(!_json["Tag"].IsNumber) { throw new SerializationException(); }  Tag = (int)_json["Tag"]; 
json = _json; 
    }

    /// <summary>
    /// Parameter names keep the JSON spelling (IAP_ID, Value_More, FirstPurchase_Gift), while the
    /// properties drop the underscores. json stays null on this path.
    /// </summary>
    public ShopToken(int ID, int Type, int IAP_ID, int TokenID, int Number, float Value_More, int FirstPurchase_Gift, string Product_Icon, int Tag ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.IAPID = IAP_ID;
        this.TokenID = TokenID;
        this.Number = Number;
        this.ValueMore = Value_More;
        this.FirstPurchaseGift = FirstPurchase_Gift;
        this.ProductIcon = Product_Icon;
        this.Tag = Tag;
    }

    public static ShopToken DeserializeShopToken(JSONNode _json)
    {
        return new cfg.ShopToken(_json);
    }

    /// <summary>
    /// 商品ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 道具类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// Values of Type (道具类型) the code names; 3 is the diamond shop.
    /// </summary>
    public static class TokenTyp
    {
        /// <summary>
        /// A value of Type; 4 is the only one given a name in this class.
        /// </summary>
        public const int ADTicketToken = 4;
    }
    /// <summary>
    /// 对应内购ID
    /// </summary>
    public int IAPID { get; private set; }
    /// <summary>
    /// 虚拟货币ID
    /// </summary>
    public int TokenID { get; private set; }
    /// <summary>
    /// 虚拟货币数量
    /// </summary>
    public int Number { get; private set; }
    /// <summary>
    /// 折扣倍率
    /// </summary>
    public float ValueMore { get; private set; }
    /// <summary>
    /// 首刀礼包
    /// </summary>
    public int FirstPurchaseGift { get; private set; }
    /// <summary>
    /// 商品展示图标
    /// </summary>
    public string ProductIcon { get; private set; }
    /// <summary>
    /// 商品标签 0：无 1：推荐 2：热销 3：仅此一次 4：限时购买
    /// </summary>
    public int Tag { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = -110069629;
      /// <summary>
      /// Debug text; it prints the property names, not the JSON keys.
      /// </summary>
      public override string ToString()
      {
          return "{ "
      + "ID:" + ID + ","
      + "Type:" + Type + ","
      + "IAPID:" + IAPID + ","
      + "TokenID:" + TokenID + ","
      + "Number:" + Number + ","
      + "ValueMore:" + ValueMore + ","
      + "FirstPurchaseGift:" + FirstPurchaseGift + ","
      + "ProductIcon:" + ProductIcon + ","
      + "Tag:" + Tag + ","
      + "}";
      }

      /// <summary>
      /// The row holds plain IDs such as TokenID and IAPID rather than resolved references, so
      /// there is nothing to link.
      /// </summary>
      public void Resolve(Dictionary<string, object> _tables)
      {
      }

      public void TranslateText(System.Func<string, string, string> translator)
      {
      }
      public JSONNode json;
    }
}
