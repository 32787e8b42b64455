/*
 * Loads EventSoloMode rows from JSON, appending each to a list and indexing it by ID in a map that
 * shares the same instances. Resolve and TranslateText pass their single argument to every row in
 * list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventSoloMode rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventSoloMode
{
    private readonly Dictionary<int, EventSoloMode> _dataMap;
    private readonly List<EventSoloMode> _dataList;
    
    public TbEventSoloMode(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventSoloMode>();
        _dataList = new List<EventSoloMode>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventSoloMode.DeserializeEventSoloMode(_row);
            _dataList.Add(_v);
            // Construction stops with an exception at the first duplicate ID, because
            // Dictionary.Add does not overwrite.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventSoloMode> DataMap => _dataMap;
    public List<EventSoloMode> DataList => _dataList;

    public EventSoloMode GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Get and the indexer both throw KeyNotFoundException for an unknown ID.
    /// </summary>
    public EventSoloMode Get(int key) => _dataMap[key];
    public EventSoloMode this[int key] => _dataMap[key];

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
