/*
 * Holds one reward step of a collecting target as five integers: task ID, milestone, token cost,
 * drop ID and the next target. The JSON constructor requires each value to be a JSON number and
 * throws SerializationException otherwise, while the argument constructor stores values unchecked.
 * Resolve and TranslateText are empty because the row has no links or text.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class CollectingTargetReward :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Each of the five keys must hold a number. A missing or non-numeric one stops construction at
    /// that key with a SerializationException.
    /// </summary>
    public CollectingTargetReward(JSONNode _json) 
    {
        if(!_json["TaskID"].IsNumber) { throw new SerializationException(); } TaskID = (int)_json["TaskID"];
        if(!_json["Milestone"].IsNumber) { throw new SerializationException(); } Milestone = (int)_json["Milestone"];
        if(!_json["TokenRequired"].IsNumber) { throw new SerializationException(); } TokenRequired = (int)_json["TokenRequired"];
        if(!_json["DropID"].IsNumber) { throw new SerializationException(); } DropID = (int)_json["DropID"];
        // No range check is made, so -1 or any other integer is stored just as read, and fractions
        // are truncated by the int cast.
        if(!_json["NextTarget"].IsNumber) { throw new SerializationException(); } NextTarget = (int)_json["NextTarget"];
          json = _json;
    }

    /// <summary>
    /// Stores the values without checks and leaves json null.
    /// </summary>
    public CollectingTargetReward(int TaskID, int Milestone, int TokenRequired, int DropID, int NextTarget ) 
    {
        this.TaskID = TaskID;
        this.Milestone = Milestone;
        this.TokenRequired = TokenRequired;
        this.DropID = DropID;
        this.NextTarget = NextTarget;
    }

    public static CollectingTargetReward DeserializeCollectingTargetReward(JSONNode _json)
    {
        return new cfg.CollectingTargetReward(_json);
    }

    /// <summary>
    /// 收集目标内容配置表，
    /// </summary>
    public int TaskID { get; private set; }

    /// <summary>
    /// 里程碑进度，
    /// </summary>
    public int Milestone { get; private set; }

    /// <summary>
    /// 需要消耗的令牌数，
    /// </summary>
    public int TokenRequired { get; private set; }

    /// <summary>
    /// 奖励内容，
    /// </summary>
    public int DropID { get; private set; }

    /// <summary>
    /// 下一个目标，若在跳转则指向自身，若是最后一个目标或跳转到其他活动则指向-1，
    /// </summary>
    public int NextTarget { get; private set; }
    
    
    /// <summary>
    /// Null for instances built by the argument constructor.
    /// </summary>
    public JSONNode json;

    public const int __ID__ = -488556840;

    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: the integers here are kept as raw numbers and are not linked to other tables.
    /// </summary>
    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints the five integers as name:value pairs inside braces.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "TaskID:" + TaskID + ","
        + "Milestone:" + Milestone + ","
        + "TokenRequired:" + TokenRequired + ","
        + "DropID:" + DropID + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}

}
