/*
 * Reads EventPackManager rows from a JSON array into an ID-keyed dictionary and an ordered list of
 * the same objects. It then serves lookups and forwards Resolve and TranslateText to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventPackManager
{
    private readonly Dictionary<int, EventPackManager> _dataMap;
    private readonly List<EventPackManager> _dataList;
    
    public TbEventPackManager(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventPackManager>();
        _dataList = new List<EventPackManager>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventPackManager _v = EventPackManager.DeserializeEventPackManager(_row);
            _dataList.Add(_v);
            // A repeated ID makes Dictionary.Add throw, aborting construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventPackManager> DataMap => _dataMap;
    public List<EventPackManager> DataList => _dataList;

    /// <summary>
    /// A missing ID gives null here, while Get and the indexer throw.
    /// </summary>
    public EventPackManager GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPackManager Get(int key) => _dataMap[key];
    public EventPackManager this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // Rows are translated in JSON order.
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
