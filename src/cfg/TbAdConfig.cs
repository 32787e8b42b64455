/*
 * Loads every AdConfig row into a list in JSON order and into an ID-keyed dictionary sharing the
 * same objects. Resolve and TranslateText walk the list and forward to each row.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbAdConfig
{
    private readonly Dictionary<int, AdConfig> _dataMap;
    private readonly List<AdConfig> _dataList;
    
    public TbAdConfig(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, AdConfig>();
        _dataList = new List<AdConfig>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            AdConfig _v = AdConfig.DeserializeAdConfig(_row);
            _dataList.Add(_v);
            // A duplicate ID makes Add throw ArgumentException, after the duplicate has already
            // gone into _dataList.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Both properties hand out the live collections.
    /// </summary>
    public Dictionary<int, AdConfig> DataMap => _dataMap;
    public List<AdConfig> DataList => _dataList;

    /// <summary>
    /// Returns null when the ID is absent, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public AdConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AdConfig Get(int key) => _dataMap[key];
    public AdConfig this[int key] => _dataMap[key];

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
