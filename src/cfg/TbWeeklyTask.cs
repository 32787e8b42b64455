/*
 * Holds the WeeklyTask tier rows read from a JSON array, both in file order in a list and keyed by
 * FinishTaskAmount in a dictionary. Resolve and TranslateText are passed on to every row.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class TbWeeklyTask
{
    private readonly Dictionary<int, WeeklyTask> _dataMap;
    private readonly List<WeeklyTask> _dataList;
    
    public TbWeeklyTask(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, WeeklyTask>();
        _dataList = new List<WeeklyTask>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = WeeklyTask.DeserializeWeeklyTask(_row);
            _dataList.Add(_v);
            // Keying by threshold allows one row per FinishTaskAmount. TaskData uses a row's
            // position in DataList as its tier index, so reordering rows changes which drop entry
            // a tier grants.
            _dataMap.Add(_v.FinishTaskAmount, _v);
        }
    }

    public Dictionary<int, WeeklyTask> DataMap => _dataMap;
    public List<WeeklyTask> DataList => _dataList;

    public WeeklyTask GetOrDefault(int key) { return _dataMap.TryGetValue(key, out var v) ? v : null; }
    public WeeklyTask Get(int key) { return _dataMap[key]; }
    public WeeklyTask this[int key] => _dataMap[key];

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
