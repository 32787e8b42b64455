/*
 * Turns each child of the given JSON node into an EventSolomain row, keeping rows in source order
 * in a list and by ID in a map. Lookup goes through the map, and Resolve and TranslateText visit
 * the list so every row gets the same tables or translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventSolomain rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventSolomain
{
    private readonly Dictionary<int, EventSolomain> _dataMap;
    private readonly List<EventSolomain> _dataList;
    
    public TbEventSolomain(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventSolomain>();
        _dataList = new List<EventSolomain>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventSolomain.DeserializeEventSolomain(_row);
            _dataList.Add(_v);
            // If two rows both have ID 3, the second Add throws and the table is never built.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventSolomain> DataMap => _dataMap;
    public List<EventSolomain> DataList => _dataList;

    public EventSolomain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventSolomain Get(int key) => _dataMap[key];
    public EventSolomain this[int key] => _dataMap[key];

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
