/*
 * Reads the wheel level table from a JSON array and indexes rows by their Level value rather than
 * an ID. The list keeps array order for iteration and for the Resolve and TranslateText passes.
 */
namespace cfg
{
using System;
public sealed class TbWheelLevel
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelLevel> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelLevel> _dataList;
    
    public TbWheelLevel(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelLevel>();
        _dataList = new System.Collections.Generic.List<cfg.WheelLevel>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelLevel.DeserializeWheelLevel(_row);
            _dataList.Add(_v);
            // The dictionary key is Level, so the int given to the lookups is a level number. A
            // repeated level makes Add throw.
            _dataMap.Add(_v.Level, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelLevel> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelLevel> DataList => _dataList;

    /// <summary>
    /// An unknown level gives null; Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public WheelLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelLevel Get(int key) => _dataMap[key];
    public WheelLevel this[int key] => _dataMap[key];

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
