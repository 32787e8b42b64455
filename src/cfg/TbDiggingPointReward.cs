/*
 * Holds the DiggingPointReward config rows read from a JSON array, both in file order in a list
 * and keyed by Quality in a dictionary. Resolve and TranslateText are passed on to every row in
 * list order.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class TbDiggingPointReward
{
    private readonly Dictionary<int, DiggingPointReward> _dataMap;
    private readonly List<DiggingPointReward> _dataList;
    
    public TbDiggingPointReward(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingPointReward>();
        _dataList = new List<DiggingPointReward>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = DiggingPointReward.DeserializeDiggingPointReward(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a second row with the same Quality, so each quality may
            // appear only once.
            _dataMap.Add(_v.Quality, _v);
        }
    }

    public Dictionary<int, DiggingPointReward> DataMap => _dataMap;
    public List<DiggingPointReward> DataList => _dataList;

    /// <summary>
    /// GetOrDefault returns null for an unknown quality, while Get and the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public DiggingPointReward GetOrDefault(int key) { return _dataMap.TryGetValue(key, out var v) ? v : null; }
    public DiggingPointReward Get(int key) { return _dataMap[key]; }
    public DiggingPointReward this[int key] => _dataMap[key];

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
