/*
 * Builds the wheel magnification table from a JSON array, indexing rows by their SurpassThisCoin
 * value instead of an ID. The list keeps source order and is what Resolve and TranslateText
 * iterate.
 */
namespace cfg
{
using System;
public sealed class TbWheelMagnification
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelMagnification> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelMagnification> _dataList;
    
    public TbWheelMagnification(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelMagnification>();
        _dataList = new System.Collections.Generic.List<cfg.WheelMagnification>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelMagnification.DeserializeWheelMagnification(_row);
            _dataList.Add(_v);
            // SurpassThisCoin is the key, so lookups must pass that value exactly. Only exact
            // matches are found; a value between two rows' keys finds nothing. Two rows with the
            // same value make Add throw.
            _dataMap.Add(_v.SurpassThisCoin, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelMagnification> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelMagnification> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has exactly this SurpassThisCoin value.
    /// </summary>
    public WheelMagnification GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelMagnification Get(int key) => _dataMap[key];
    public WheelMagnification this[int key] => _dataMap[key];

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
