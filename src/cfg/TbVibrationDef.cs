/*
 * Turns a JSON array of vibration definitions into a list that keeps source order and a dictionary
 * keyed by ID. Both collections hold the same row objects. The Resolve and TranslateText passes
 * iterate the list and delegate to each row.
 */
namespace cfg
{
using System;
public sealed class TbVibrationDef
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.VibrationDef> _dataMap;
    private readonly System.Collections.Generic.List<cfg.VibrationDef> _dataList;
    
    public TbVibrationDef(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.VibrationDef>();
        _dataList = new System.Collections.Generic.List<cfg.VibrationDef>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.VibrationDef.DeserializeVibrationDef(_row);
            _dataList.Add(_v);
            // Dictionary.Add rejects a repeated ID with an exception, so IDs must be unique across
            // the array.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.VibrationDef> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.VibrationDef> DataList => _dataList;

    /// <summary>
    /// Use this when a key may be absent, because it gives null rather than throwing the
    /// KeyNotFoundException that Get and the indexer raise.
    /// </summary>
    public VibrationDef GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public VibrationDef Get(int key) => _dataMap[key];
    public VibrationDef this[int key] => _dataMap[key];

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
