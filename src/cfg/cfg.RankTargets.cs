/*
 * Holds one row of the rank destruction target table: a task id, a required token count, a drop id
 * and the id of the next target. It is parsed from a SimpleJSON node with a number check on each
 * field, which throws SerializationException on the first mismatch, or it is built directly from
 * values.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 段位结算毁灭奖励
/// </summary>
public sealed class RankTargets : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for rows made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public RankTargets(SimpleJSON.JSONNode _json)
    {
        if (!_json["TaskID"].IsNumber) { throw new SerializationException(); }  TaskID = ((int)_json["TaskID"]);
        if (!_json["TokenRequired"].IsNumber) { throw new SerializationException(); }  TokenRequired = ((int)_json["TokenRequired"]);
        if (!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = ((int)_json["DropID"]);
        // NextTarget is stored as a plain int; nothing here looks it up or checks that it exists,
        // and Resolve leaves it as it is.
        if (!_json["NextTarget"].IsNumber) { throw new SerializationException(); }  NextTarget = ((int)_json["NextTarget"]);
        this.json = _json;
    }

    /// <summary>
    /// No checks are made, and json stays null.
    /// </summary>
    public RankTargets(int TaskID, int TokenRequired, int DropID, int NextTarget )
    {
        this.TaskID = TaskID;
        this.TokenRequired = TokenRequired;
        this.DropID = DropID;
        this.NextTarget = NextTarget;
    }

    public static RankTargets DeserializeRankTargets(SimpleJSON.JSONNode _json)
    {
        return new cfg.RankTargets(_json);
    }

    /// <summary>
    /// 目标id
    /// </summary>
    public int TaskID { get; private set; }
    /// <summary>
    /// 所需筹码
    /// </summary>
    public int TokenRequired { get; private set; }
    /// <summary>
    /// 掉落表格
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 下一目标
    /// </summary>
    public int NextTarget { get; private set; }
    

    public const int __ID__ = 1763896086;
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
        + "TaskID:" + TaskID + ","
        + "TokenRequired:" + TokenRequired + ","
        + "DropID:" + DropID + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}

}
