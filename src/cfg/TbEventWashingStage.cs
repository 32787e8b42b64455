/*
 * Builds the EventWashingStage table from a JSON array, listing each deserialized row in source
 * order and mapping it by ID. Callers fetch rows by ID through the map, while Resolve and
 * TranslateText pass the shared arguments to every listed row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventWashingStage rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventWashingStage
{
    private readonly Dictionary<int, EventWashingStage> _dataMap;
    private readonly List<EventWashingStage> _dataList;
    
    public TbEventWashingStage(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventWashingStage>();
        _dataList = new List<EventWashingStage>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventWashingStage.DeserializeEventWashingStage(_row);
            _dataList.Add(_v);
            // A repeated ID throws from Dictionary.Add, while an empty array leaves both
            // collections empty without error.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventWashingStage> DataMap => _dataMap;
    public List<EventWashingStage> DataList => _dataList;

    public EventWashingStage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventWashingStage Get(int key) => _dataMap[key];
    public EventWashingStage this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            // Rows are resolved one by one in list order, so an exception in one row stops the
            // pass for the rows after it.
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
