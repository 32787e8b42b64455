/*
 * Loads Drop rows from JSON into a table keyed by ID, keeping rows in both a list for ordered
 * traversal and a dictionary for lookup.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDrop
{
    private readonly Dictionary<int, Drop> _dataMap;
    private readonly List<Drop> _dataList;
    
    public TbDrop(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Drop>();
        _dataList = new List<Drop>();
        
        foreach(JSONNode _row in _json.Children)
        {
            Drop _v = Drop.DeserializeDrop(_row);
            _dataList.Add(_v);
            // A second row with an existing ID throws here.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Drop> DataMap => _dataMap;
    public List<Drop> DataList => _dataList;

    public Drop GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// No fallback: an absent ID throws KeyNotFoundException.
    /// </summary>
    public Drop Get(int key) => _dataMap[key];
    public Drop this[int key] => _dataMap[key];

    /// <summary>
    /// Each row's Resolve runs once, in list order, with the same tables dictionary.
    /// </summary>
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
