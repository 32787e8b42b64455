/*
 * Loads every ABTestEvent row of a JSON array into a list, kept in row order, and into a
 * dictionary keyed by ID that holds the same objects. Lookups go through the dictionary. Resolve
 * and TranslateText forward to each row in list order.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbABTestEvent
{
    private readonly Dictionary<int, ABTestEvent> _dataMap;
    private readonly List<ABTestEvent> _dataList;
    
    public TbABTestEvent(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, ABTestEvent>();
        _dataList = new List<ABTestEvent>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            ABTestEvent _v = ABTestEvent.DeserializeABTestEvent(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException on a repeated ID, which stops loading. By
            // then the duplicate row has already been added to _dataList.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// These return the live collections, so callers can change the table's contents.
    /// </summary>
    public Dictionary<int, ABTestEvent> DataMap => _dataMap;
    public List<ABTestEvent> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public ABTestEvent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ABTestEvent Get(int key) => _dataMap[key];
    public ABTestEvent this[int key] => _dataMap[key];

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
