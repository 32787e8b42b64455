/*
 * Builds the wheel init table from a JSON array. Each row is kept in array order and indexed by
 * its ID for lookups. Resolve and TranslateText walk the rows in the same order they were read.
 */
namespace cfg
{
using System;
public sealed class TbWheelInit
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelInit> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelInit> _dataList;
    
    public TbWheelInit(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelInit>();
        _dataList = new System.Collections.Generic.List<cfg.WheelInit>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelInit.DeserializeWheelInit(_row);
            _dataList.Add(_v);
            // Add throws for an ID already present, so duplicate IDs abort construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelInit> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelInit> DataList => _dataList;

    /// <summary>
    /// Returns null when the ID is absent; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public WheelInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelInit Get(int key) => _dataMap[key];
    public WheelInit this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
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
