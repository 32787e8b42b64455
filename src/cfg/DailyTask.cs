/*
 * Describes one day's entry: the day number, a list of task IDs and a list of drop IDs. The JSON
 * constructor requires Day to be a number and both lists to be arrays of numbers. Any mismatch
 * throws SerializationException, which stops the whole table from loading. TbDailyTask uses Day as
 * the lookup key. The value constructor keeps the caller's list instances as they are and leaves
 * json null.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 每日任务
/// </summary>
public sealed partial class DailyTask : Bright.Config.BeanBase 
{
    public DailyTask(JSONNode _json) 
    {
        { if(!_json["Day"].IsNumber) { throw new SerializationException(); }  Day = (int)_json["Day"]; }
        { var _json1 = _json["TaskList"];if(!_json1.IsArray) { throw new SerializationException(); } TaskList = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  TaskList.Add(__v1);} }
        { var _json1 = _json["DropList"];if(!_json1.IsArray) { throw new SerializationException(); } DropList = new System.Collections.Generic.List<int>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { int __v1; if(!__e1.IsNumber) { throw new SerializationException(); } __v1 = (int)__e1;  DropList.Add(__v1);} }
        // The raw node is kept alongside the typed fields for code that reads the source JSON.
        json = _json;
    }

    /// <summary>
    /// The lists are stored by reference, so later changes the caller makes to them show up in this
    /// row.
    /// </summary>
    public DailyTask(int Day, System.Collections.Generic.List<int> TaskList, System.Collections.Generic.List<int> DropList ) 
    {
        this.Day = Day;
        this.TaskList = TaskList;
        this.DropList = DropList;
    }

    public static DailyTask DeserializeDailyTask(JSONNode _json)
    {
        return new DailyTask(_json);
    }

    /// <summary>
    /// TbDailyTask uses it as the key, so each Day must be unique within the table.
    /// </summary>
    public int Day { get; private set; }
    /// <summary>
    /// 任务
    /// </summary>
    public System.Collections.Generic.List<int> TaskList { get; private set; }
    /// <summary>
    /// 当日解锁奖励
    /// </summary>
    public System.Collections.Generic.List<int> DropList { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = 805958430;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Does nothing, since this row has no localized strings.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The lists are written with StringUtil.CollectionToString, and a comma follows the last
        // field.
        return "{ "
        + "Day:" + Day + ","
        + "TaskList:" + Bright.Common.StringUtil.CollectionToString(TaskList) + ","
        + "DropList:" + Bright.Common.StringUtil.CollectionToString(DropList) + ","
        + "}";
    }
}
}
