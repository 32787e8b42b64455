/*
 * Defines one weekly tier config row: how many claimed daily tasks reach the tier, and a reward
 * value. The JSON constructor checks that both fields are numbers. TbWeeklyTask keys rows by
 * FinishTaskAmount, and TaskData compares a player's weekly count against that threshold.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class WeeklyTask :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Both fields must be JSON numbers, or SerializationException is thrown.
    /// </summary>
    public WeeklyTask(SimpleJSON.JSONNode _json) 
    {
        {  if(_json["FinishTaskAmount"].IsNumber) { FinishTaskAmount = (int)_json["FinishTaskAmount"]; }  else {  throw new SerializationException();  }  } 
        {  if(_json["Reward"].IsNumber) { Reward = (int)_json["Reward"]; }  else {  throw new SerializationException();  }  } 
        json = _json; 
    }

    /// <summary>
    /// Builds a row from plain values; json stays null.
    /// </summary>
    public WeeklyTask(int FinishTaskAmount, int Reward ) 
    {
        this.FinishTaskAmount = FinishTaskAmount;
        this.Reward = Reward;
    }

    public static WeeklyTask DeserializeWeeklyTask(SimpleJSON.JSONNode _json)
    {
        return new WeeklyTask(_json);
    }

    /// <summary>
    /// 完成数量
    /// </summary>
    public int FinishTaskAmount { get; private set; }
    /// <summary>
    /// 奖励
    /// </summary>
    public int Reward { get; private set; }
    public const int __ID__ = 1529011654;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// The row has no references to other tables and no localized text, so Resolve and
    /// TranslateText do nothing.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }
    
    public override string ToString()
    {
        return "{ "
        + "FinishTaskAmount:" + FinishTaskAmount + ","
        + "Reward:" + Reward + ","
        + "}";
    }
}
}
