/*
 * Holds one VIP level row read from a SimpleJSON node: integer IDs and score, two float shop
 * multipliers, a colour type and an integer drop list. Fields are read in declaration order. The
 * first value with the wrong JSON type throws SerializationException, and json is never set in
 * that case. The value constructor fills only ID and LevelScore; every other field keeps its
 * default.
 */
namespace cfg
{
/// <summary>
/// vip等级
/// </summary>
public sealed class VipLevel :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public VipLevel(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["LevelScore"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LevelScore = (int)_json["LevelScore"];
        if (!_json["DailyGiftDisplay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DailyGiftDisplay = (int)_json["DailyGiftDisplay"];
        // The two shop multipliers are read as floats, while every other scalar here is cast to
        // int.
        if (!_json["ShopEnergy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShopEnergy = (float)_json["ShopEnergy"];
        if (!_json["ShopCash"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShopCash = (float)_json["ShopCash"];
        // Any number is accepted; the constructor applies no range to FontColorType.
        if (!_json["FontColorType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FontColorType = (int)_json["FontColorType"];
        {var _json1 = _json["WeeklyTaskDropList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } WeeklyTaskDropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  WeeklyTaskDropList.Add(__v); }   }
        this.json = _json;
    }

    /// <summary>
    /// On objects built this way, DailyGiftDisplay, ShopEnergy, ShopCash and FontColorType are 0,
    /// and WeeklyTaskDropList and json are null.
    /// </summary>
    public VipLevel(int ID, int LevelScore ) 
    {
        this.ID = ID;
        this.LevelScore = LevelScore;
    }

    public static VipLevel DeserializeVipLevel(SimpleJSON.JSONNode _json)
    {
        return new VipLevel(_json);
    }

    /// <summary>
    /// 等级ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 所需积分
    /// </summary>
    public int LevelScore { get; private set; }
    /// <summary>
    /// 每日礼包展示物品ID
    /// </summary>
    public int DailyGiftDisplay { get; private set; }
    /// <summary>
    /// 商店体力倍率
    /// </summary>
    public float ShopEnergy { get; private set; }
    /// <summary>
    /// 商店金币倍率
    /// </summary>
    public float ShopCash { get; private set; }
    /// <summary>
    /// 特权文字颜色(1-4)
    /// </summary>
    public int FontColorType { get; private set; }
    /// <summary>
    /// 任务奖励掉落: 0-2 每日任务, 3 起每周任务
    /// </summary>
    public System.Collections.Generic.List<int> WeeklyTaskDropList { get; private set; }

    public const int __ID__ = 1536217479;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints all seven fields in declaration order, each followed by a comma, with the drop list
    /// formatted by CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "LevelScore:" + LevelScore + ","
        + "DailyGiftDisplay:" + DailyGiftDisplay + ","
        + "ShopEnergy:" + ShopEnergy + ","
        + "ShopCash:" + ShopCash + ","
        + "FontColorType:" + FontColorType + ","
        + "WeeklyTaskDropList:" + Bright.Common.StringUtil.CollectionToString(WeeklyTaskDropList) + ","
        + "}";
    }
}
}
