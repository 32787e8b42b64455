/*
 * Holds one row of the rank rule table for a PVP type and tier: reward ids, two rank change id
 * lists, a robot count and two robot id lists. The JSON constructor reads three numbers, then
 * three lists, then RobotCount and the two robot lists. At the first value of the wrong JSON type
 * it throws SerializationException. The value constructor takes the same fields without checks.
 * Resolve and TranslateText do nothing, and ToString prints each field with the lists formatted by
 * CollectionToString.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 段位规则配置
/// </summary>
public sealed class RankFormula : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for rows made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// The fields are validated in the order they appear below, so a bad RewardList is reported
    /// before a bad RobotCount is ever examined. Either way, the exception means no object is
    /// produced.
    /// </summary>
    public RankFormula(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        if (!_json["Type"].IsNumber) { throw new SerializationException(); }  Type = ((int)_json["Type"]);
        if (!_json["RankTier"].IsNumber) { throw new SerializationException(); }  RankTier = ((int)_json["RankTier"]);
        { var __json0 = _json["RewardList"]; if (!__json0.IsArray) { throw new SerializationException(); } RewardList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   RewardList.Add(__v0); }   }
        { var __json0 = _json["RanktoChange"]; if (!__json0.IsArray) { throw new SerializationException(); } RanktoChange = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   RanktoChange.Add(__v0); }   }
        { var __json0 = _json["ChangeToRank"]; if (!__json0.IsArray) { throw new SerializationException(); } ChangeToRank = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   ChangeToRank.Add(__v0); }   }
        // RobotCount is read as a separate number. Nothing here compares it with the length of
        // RobotAccountList or RobotList.
        if (!_json["RobotCount"].IsNumber) { throw new SerializationException(); }  RobotCount = ((int)_json["RobotCount"]);
        { var __json0 = _json["RobotAccountList"]; if (!__json0.IsArray) { throw new SerializationException(); } RobotAccountList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   RobotAccountList.Add(__v0); }   }
        { var __json0 = _json["RobotList"]; if (!__json0.IsArray) { throw new SerializationException(); } RobotList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   RobotList.Add(__v0); }   }
        // Each list is allocated with its array's element count and filled in array order. For
        // example, RanktoChange [2,5] becomes a two-element list holding 2 then 5, while an empty
        // array gives an empty list rather than null.
        this.json = _json;
    }

    /// <summary>
    /// Performs no checks and stores all five lists by reference, so the caller's lists and this
    /// row share the same instances.
    /// </summary>
    public RankFormula(int ID, int Type, int RankTier, System.Collections.Generic.List<int> RewardList, System.Collections.Generic.List<int> RanktoChange, System.Collections.Generic.List<int> ChangeToRank, int RobotCount, System.Collections.Generic.List<int> RobotAccountList, System.Collections.Generic.List<int> RobotList )
    {
        this.ID = ID;
        this.Type = Type;
        this.RankTier = RankTier;
        this.RewardList = RewardList;
        this.RanktoChange = RanktoChange;
        this.ChangeToRank = ChangeToRank;
        this.RobotCount = RobotCount;
        this.RobotAccountList = RobotAccountList;
        this.RobotList = RobotList;
    }

    public static RankFormula DeserializeRankFormula(SimpleJSON.JSONNode _json)
    {
        return new cfg.RankFormula(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// PVP类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 段位
    /// </summary>
    public int RankTier { get; private set; }
    /// <summary>
    /// 结算奖励列表
    /// </summary>
    public System.Collections.Generic.List<int> RewardList { get; private set; }
    /// <summary>
    /// 段位变换表
    /// </summary>
    public System.Collections.Generic.List<int> RanktoChange { get; private set; }
    /// <summary>
    /// 段位变换入库表
    /// </summary>
    public System.Collections.Generic.List<int> ChangeToRank { get; private set; }
    /// <summary>
    /// 机器人数量
    /// </summary>
    public int RobotCount { get; private set; }
    /// <summary>
    /// 机器人账号池
    /// </summary>
    public System.Collections.Generic.List<int> RobotAccountList { get; private set; }
    public System.Collections.Generic.List<int> RobotList { get; private set; }
    

    public const int __ID__ = -1670218886;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No ids in this row are turned into object references, and _tables is not read.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Nothing is localized, so the translator is ignored.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Every field is followed by a comma, so the output always ends with ",}".
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "RankTier:" + RankTier + ","
        + "RewardList:" + Bright.Common.StringUtil.CollectionToString(RewardList) + ","
        + "RanktoChange:" + Bright.Common.StringUtil.CollectionToString(RanktoChange) + ","
        + "ChangeToRank:" + Bright.Common.StringUtil.CollectionToString(ChangeToRank) + ","
        + "RobotCount:" + RobotCount + ","
        + "RobotAccountList:" + Bright.Common.StringUtil.CollectionToString(RobotAccountList) + ","
        + "RobotList:" + Bright.Common.StringUtil.CollectionToString(RobotList) + ","
        + "}";
    }
}

}
