/*
 * Holds the VipDetails config rows read from a JSON array, both in file order in a list and keyed
 * by their string ID in a dictionary. Resolve and TranslateText are passed on to every row, and
 * TranslateText replaces each row's title and description.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class TbVipDetails
{
    private readonly Dictionary<string, VipDetails> _dataMap;
    private readonly List<VipDetails> _dataList;
    
    public TbVipDetails(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<string, VipDetails>();
        _dataList = new List<VipDetails>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = VipDetails.DeserializeVipDetails(_row);
            _dataList.Add(_v);
            // A repeated ID makes Dictionary.Add throw while the table is loading.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<string, VipDetails> DataMap => _dataMap;
    public List<VipDetails> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown ID; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public VipDetails GetOrDefault(string key) { return _dataMap.TryGetValue(key, out var v) ? v : null; }
    public VipDetails Get(string key) { return _dataMap[key]; }
    public VipDetails this[string key] => _dataMap[key];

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
