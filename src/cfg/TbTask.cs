/*
 * Holds the Task config rows read from a JSON array, both in file order in a list and keyed by
 * TaskID in a dictionary. Resolve and TranslateText are passed on to every row.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class TbTask
{
    private readonly Dictionary<int, Task> _dataMap;
    private readonly List<Task> _dataList;
    
    public TbTask(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, Task>();
        _dataList = new List<Task>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = Task.DeserializeTask(_row);
            _dataList.Add(_v);
            // A repeated TaskID makes Dictionary.Add throw while the table is loading.
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, Task> DataMap => _dataMap;
    public List<Task> DataList => _dataList;

    /// <summary>
    /// TaskData looks tasks up through this method, which returns null for an unknown id.
    /// </summary>
    public Task GetOrDefault(int key) { return _dataMap.TryGetValue(key, out var v) ? v : null; }
    public Task Get(int key) { return _dataMap[key]; }
    public Task this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}
}
