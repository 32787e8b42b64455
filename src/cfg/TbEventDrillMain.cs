/*
 * Loads EventDrillMain rows from JSON, indexing them by ID for lookup and keeping them in a list
 * for Resolve and TranslateText, which run across the whole table.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventDrillMain
{
    private readonly Dictionary<int, EventDrillMain> _dataMap;
    private readonly List<EventDrillMain> _dataList;
    
    public TbEventDrillMain(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventDrillMain>();
        _dataList = new List<EventDrillMain>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventDrillMain _v = EventDrillMain.DeserializeEventDrillMain(_row);
            _dataList.Add(_v);
            // ID must be unique; Dictionary.Add throws on a second row with the same ID.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventDrillMain> DataMap => _dataMap;
    public List<EventDrillMain> DataList => _dataList;

    /// <summary>
    /// Returns null instead of throwing when the ID is absent.
    /// </summary>
    public EventDrillMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventDrillMain Get(int key) => _dataMap[key];
    public EventDrillMain this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            // Each row resolves against the shared tables dictionary.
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
