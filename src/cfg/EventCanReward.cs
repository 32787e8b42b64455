/*
 * Holds one claimable reward row of four integers: RewardID, Consume, ItemID and Num. The JSONNode
 * constructor requires each to be a JSON number and throws a SerializationException otherwise. The
 * field constructor takes the values as given and leaves json null.
 */
namespace cfg
{
/// <summary>
/// 可领取奖励
/// </summary>
public sealed class EventCanReward :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Fields are checked in order and the first value that is not a number stops construction.
    /// </summary>
    public EventCanReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["RewardID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RewardID = (int)_json["RewardID"]; }
        { if(!_json["Consume"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Consume = (int)_json["Consume"]; }
        { if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemID = (int)_json["ItemID"]; }
        { if(!_json["Num"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Num = (int)_json["Num"]; }
        this.json = _json;
    }

    /// <summary>
    /// Assigns the four values without any range check; json stays null.
    /// </summary>
    public EventCanReward(int RewardID, int Consume, int ItemID, int Num )
    {
        this.RewardID = RewardID;
        this.Consume = Consume;
        this.ItemID = ItemID;
        this.Num = Num;
    }

    public static EventCanReward DeserializeEventCanReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCanReward(_json);
    }

    public SimpleJSON.JSONNode json;

    /// <summary>
    /// id
    /// </summary>
    public int RewardID { get; private set; }
    /// <summary>
    /// 所需物品
    /// </summary>
    public int Consume { get; private set; }
    /// <summary>
    /// 物品
    /// </summary>
    public int ItemID { get; private set; }
    /// <summary>
    /// 数量
    /// </summary>
    public int Num { get; private set; }

    public const int __ID__ = -55876155;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Has no localized text, so translator is never called.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For example RewardID 1, Consume 2, ItemID 3 and Num 4 give "{
        // RewardID:1,Consume:2,ItemID:3,Num:4,}".
        return "{ "
        + "RewardID:" + RewardID + ","
        + "Consume:" + Consume + ","
        + "ItemID:" + ItemID + ","
        + "Num:" + Num + ","
        + "}";
    }
}
}
