/*
 * Holds one pack row read from a SimpleJSON node: an ID, a purchase cap, a bonus value and a
 * two-level integer list. The outer PackList array must hold arrays, and each inner array must
 * hold numbers. Any element of the wrong type at either level throws SerializationException before
 * json is stored. The value constructor takes the nested list as given and leaves json null.
 * Resolve and TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 礼包
/// </summary>
public sealed class WheelPack :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelPack(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["MaxPurchaseCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxPurchaseCount = (int)_json["MaxPurchaseCount"];
        if (!_json["VIPBonusForNextType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VIPBonusForNextType = (int)_json["VIPBonusForNextType"];
        {
            var __json0 = _json["PackList"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            // Outer capacity comes from the number of inner arrays. For example, [[1,2],[3]]
            // yields two inner lists, PackList[0] = {1,2} and PackList[1] = {3}.
            PackList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                System.Collections.Generic.List<int> __v0;                 {
                    var __json1 = __e0;
                    // An outer element that is not itself an array throws, even if it is a number.
                    if(!__json1.IsArray) { throw new Bright.Serialization.SerializationException(); }
                    // Each inner list is sized from its own array, so inner lists may differ in
                    // length, and an empty inner array gives an empty list.
                    __v0 = new System.Collections.Generic.List<int>(__json1.Count);
                    foreach(SimpleJSON.JSONNode __e1 in __json1.Children)
                    {
                        int __v1;                         if(!__e1.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v1 = __e1;
                        __v0.Add(__v1);
                    }
                }
                // Appended only after the inner list is fully parsed, so PackList never holds a
                // half-read entry.
                this.PackList.Add(__v0);
            }
        }
        this.json = _json;
    }

    /// <summary>
    /// Neither the outer list nor the inner lists are copied.
    /// </summary>
    public WheelPack(int ID, int MaxPurchaseCount, int VIPBonusForNextType, System.Collections.Generic.List<System.Collections.Generic.List<int>> PackList ) 
    {
        this.ID = ID;
        this.MaxPurchaseCount = MaxPurchaseCount;
        this.VIPBonusForNextType = VIPBonusForNextType;
        this.PackList = PackList;
    }

    public static WheelPack DeserializeWheelPack(SimpleJSON.JSONNode _json)
    {
        return new WheelPack(_json);
    }

    /// <summary>
    /// 等级id
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 最大购买次数
    /// </summary>
    public int MaxPurchaseCount { get; private set; }
    /// <summary>
    /// 次数购买折扣下一级加成
    /// </summary>
    public int VIPBonusForNextType { get; private set; }
    /// <summary>
    /// 每日算一种类型 , 每日商品顺序直接赋值 WheelLevel每日可购买的列表的顺序（1商品1，2商品2）
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> PackList { get; private set; }

    public const int __ID__ = 671255540;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The nested PackList is passed whole to CollectionToString.
        return "{ "
        + "ID:" + ID + ","
        + "MaxPurchaseCount:" + MaxPurchaseCount + ","
        + "VIPBonusForNextType:" + VIPBonusForNextType + ","
        + "PackList:" + Bright.Common.StringUtil.CollectionToString(PackList) + ","
        + "}";
    }
}
}
