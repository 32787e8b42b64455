/*
 * Holds EventCanRange rows loaded from JSON, keyed by RangeID, with a matching list that keeps the
 * JSON order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventCanRange
{
    private readonly Dictionary<int, EventCanRange> _dataMap;
    private readonly List<EventCanRange> _dataList;
    
    public TbEventCanRange(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventCanRange>();
        _dataList = new List<EventCanRange>();
        
        // Each child node is one row; DeserializeEventCanRange builds the object that both
        // collections then share.
        foreach(JSONNode _row in _json.Children)
        {
            EventCanRange _v = EventCanRange.DeserializeEventCanRange(_row);
            _dataList.Add(_v);
            // Rows with RangeIDs 10 and 10 would make the second Add throw, so RangeID must be
            // unique.
            _dataMap.Add(_v.RangeID, _v);
        }
    }

    public Dictionary<int, EventCanRange> DataMap => _dataMap;
    public List<EventCanRange> DataList => _dataList;

    /// <summary>
    /// Null means no row has that RangeID.
    /// </summary>
    public EventCanRange GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventCanRange Get(int key) => _dataMap[key];
    public EventCanRange this[int key] => _dataMap[key];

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
