/*
 * Loads ConstructionSpEvent rows from JSON into an ID-keyed map and a list that keeps the array's
 * order, both pointing at the same objects. Lookups go through the map, while Resolve and
 * TranslateText iterate the list and let each row do its own work.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionSpEvent rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionSpEvent
{
    private readonly Dictionary<int, ConstructionSpEvent> _dataMap;
    private readonly List<ConstructionSpEvent> _dataList;
    
    public TbConstructionSpEvent(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionSpEvent>();
        _dataList = new List<ConstructionSpEvent>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionSpEvent.DeserializeConstructionSpEvent(_row);
            _dataList.Add(_v);
            // The row is added to the list before the map, but a duplicate ID still throws out of
            // the constructor, so no partly built table escapes.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ConstructionSpEvent> DataMap => _dataMap;
    public List<ConstructionSpEvent> DataList => _dataList;

    public ConstructionSpEvent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionSpEvent Get(int key) => _dataMap[key];
    public ConstructionSpEvent this[int key] => _dataMap[key];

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
