/*
 * Holds one row of the rank settlement reward table, mapping an id and a rank to a drop group id,
 * parsed from a SimpleJSON node with type checks or built directly from values.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 段结算奖励
/// </summary>
public sealed class RankReward : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for rows made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public RankReward(SimpleJSON.JSONNode _json)
    {
        // All three fields must be JSON numbers; the first one that is not throws
        // SerializationException.
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        if (!_json["Rank"].IsNumber) { throw new SerializationException(); }  Rank = ((int)_json["Rank"]);
        if (!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = ((int)_json["DropID"]);
        this.json = _json;
    }

    /// <summary>
    /// No checks are made, and json stays null.
    /// </summary>
    public RankReward(int ID, int Rank, int DropID )
    {
        this.ID = ID;
        this.Rank = Rank;
        this.DropID = DropID;
    }

    public static RankReward DeserializeRankReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.RankReward(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 段位
    /// </summary>
    public int Rank { get; private set; }
    /// <summary>
    /// 掉落组ID
    /// </summary>
    public int DropID { get; private set; }
    

    public const int __ID__ = -1104899429;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Rank:" + Rank + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}

}
