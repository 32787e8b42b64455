/*
 * Holds the HeistDrop config rows read from a JSON array, both in file order in a list and keyed
 * by ID in a dictionary. Resolve and TranslateText are passed on to every row.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class TbHeistDrop
{
    private readonly Dictionary<int, HeistDrop> _dataMap;
    private readonly List<HeistDrop> _dataList;
    
    public TbHeistDrop(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, HeistDrop>();
        _dataList = new List<HeistDrop>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = HeistDrop.DeserializeHeistDrop(_row);
            _dataList.Add(_v);
            // A repeated ID makes Dictionary.Add throw while the table is loading.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, HeistDrop> DataMap => _dataMap;
    public List<HeistDrop> DataList => _dataList;

    /// <summary>
    /// GetOrDefault returns null for a missing ID; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public HeistDrop GetOrDefault(int key) { return _dataMap.TryGetValue(key, out var v) ? v : null; }
    public HeistDrop Get(int key) { return _dataMap[key]; }
    public HeistDrop this[int key] => _dataMap[key];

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
