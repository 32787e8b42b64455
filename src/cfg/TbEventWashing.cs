/*
 * Deserializes EventWashing rows from JSON and stores the same instances in a list, which keeps
 * the array's order, and in a map keyed by ID. Resolve and TranslateText loop over the list and
 * delegate to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventWashing rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventWashing
{
    private readonly Dictionary<int, EventWashing> _dataMap;
    private readonly List<EventWashing> _dataList;
    
    public TbEventWashing(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventWashing>();
        _dataList = new List<EventWashing>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventWashing.DeserializeEventWashing(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Both collections are returned live rather than as copies.
    /// </summary>
    public Dictionary<int, EventWashing> DataMap => _dataMap;
    public List<EventWashing> DataList => _dataList;

    /// <summary>
    /// Returns null instead of throwing when the ID is absent; Get and the indexer throw
    /// KeyNotFoundException in that case.
    /// </summary>
    public EventWashing GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventWashing Get(int key) => _dataMap[key];
    public EventWashing this[int key] => _dataMap[key];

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
