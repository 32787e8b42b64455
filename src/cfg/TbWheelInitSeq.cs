/*
 * Loads the wheel init sequence table from a JSON array. Rows are kept in a list in source order
 * and in a dictionary keyed by ID, both pointing at the same objects. Resolve and TranslateText
 * forward to every row in list order.
 */
namespace cfg
{
using System;
public sealed class TbWheelInitSeq
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelInitSeq> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelInitSeq> _dataList;
    
    public TbWheelInitSeq(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelInitSeq>();
        _dataList = new System.Collections.Generic.List<cfg.WheelInitSeq>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelInitSeq.DeserializeWheelInitSeq(_row);
            _dataList.Add(_v);
            // A duplicate ID causes Dictionary.Add to throw, ending the load at that row.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelInitSeq> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelInitSeq> DataList => _dataList;

    /// <summary>
    /// Lets callers probe an ID safely: null comes back where Get or the indexer would throw.
    /// </summary>
    public WheelInitSeq GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelInitSeq Get(int key) => _dataMap[key];
    public WheelInitSeq this[int key] => _dataMap[key];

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
