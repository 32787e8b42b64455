/*
 * Converts a JSON array into EventSoloMatchSequence rows, kept as a list in source order and as a
 * map from ID to the same row objects. The map serves lookups, and the list drives the Resolve and
 * TranslateText passes that each row performs for itself.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventSoloMatchSequence rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventSoloMatchSequence
{
    private readonly Dictionary<int, EventSoloMatchSequence> _dataMap;
    private readonly List<EventSoloMatchSequence> _dataList;
    
    public TbEventSoloMatchSequence(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventSoloMatchSequence>();
        _dataList = new List<EventSoloMatchSequence>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventSoloMatchSequence.DeserializeEventSoloMatchSequence(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// The map and list are exposed directly, so callers can change them, and a change made through
    /// one view does not update the other.
    /// </summary>
    public Dictionary<int, EventSoloMatchSequence> DataMap => _dataMap;
    public List<EventSoloMatchSequence> DataList => _dataList;

    public EventSoloMatchSequence GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventSoloMatchSequence Get(int key) => _dataMap[key];
    public EventSoloMatchSequence this[int key] => _dataMap[key];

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
