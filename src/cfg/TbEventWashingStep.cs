/*
 * Reads EventWashingStep rows from JSON into a list that preserves source order and a map from ID
 * to the same objects. Resolve and TranslateText walk the list and let each row handle the tables
 * dictionary or translator itself.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventWashingStep rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventWashingStep
{
    private readonly Dictionary<int, EventWashingStep> _dataMap;
    private readonly List<EventWashingStep> _dataList;
    
    public TbEventWashingStep(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventWashingStep>();
        _dataList = new List<EventWashingStep>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventWashingStep.DeserializeEventWashingStep(_row);
            _dataList.Add(_v);
            // IDs must be unique: the list append succeeds first, but Add then throws on a
            // duplicate and the constructor fails.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventWashingStep> DataMap => _dataMap;
    public List<EventWashingStep> DataList => _dataList;

    /// <summary>
    /// A missing ID gives null here but an exception from Get.
    /// </summary>
    public EventWashingStep GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventWashingStep Get(int key) => _dataMap[key];
    public EventWashingStep this[int key] => _dataMap[key];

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
