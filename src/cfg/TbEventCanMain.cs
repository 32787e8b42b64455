/*
 * Parses EventCanMain rows from JSON into an ID-keyed dictionary plus a list in source order,
 * giving keyed lookup and full-table Resolve and TranslateText passes.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventCanMain
{
    private readonly Dictionary<int, EventCanMain> _dataMap;
    private readonly List<EventCanMain> _dataList;
    
    public TbEventCanMain(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventCanMain>();
        _dataList = new List<EventCanMain>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventCanMain _v = EventCanMain.DeserializeEventCanMain(_row);
            _dataList.Add(_v);
            // IDs must not repeat; Dictionary.Add throws on a duplicate.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventCanMain> DataMap => _dataMap;
    public List<EventCanMain> DataList => _dataList;

    public EventCanMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Get and the indexer behave the same and throw KeyNotFoundException for a missing ID.
    /// </summary>
    public EventCanMain Get(int key) => _dataMap[key];
    public EventCanMain this[int key] => _dataMap[key];

    /// <summary>
    /// Called after construction with the tables dictionary, which each row gets in turn.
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
