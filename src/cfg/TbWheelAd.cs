/*
 * Loads wheel advertisement rows from a JSON array, keeping them in source order and keyed by ID.
 * Resolve and TranslateText hand the shared tables or the translator to each row in that order.
 */
namespace cfg
{
using System;
public sealed class TbWheelAd
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelAd> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelAd> _dataList;
    
    public TbWheelAd(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelAd>();
        _dataList = new System.Collections.Generic.List<cfg.WheelAd>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelAd.DeserializeWheelAd(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws when an ID repeats, so a duplicate ID stops loading.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelAd> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelAd> DataList => _dataList;

    /// <summary>
    /// Null for an unknown ID; the indexer and Get throw KeyNotFoundException in that case.
    /// </summary>
    public WheelAd GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelAd Get(int key) => _dataMap[key];
    public WheelAd this[int key] => _dataMap[key];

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
