/*
 * Reads EventSoloRobot rows from a JSON array into a source-order list and an ID-keyed map of the
 * same objects. The table offers both throwing and null-returning lookups, and forwards Resolve
 * and TranslateText to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the EventSoloRobot rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbEventSoloRobot
{
    private readonly Dictionary<int, EventSoloRobot> _dataMap;
    private readonly List<EventSoloRobot> _dataList;
    
    public TbEventSoloRobot(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventSoloRobot>();
        _dataList = new List<EventSoloRobot>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = EventSoloRobot.DeserializeEventSoloRobot(_row);
            _dataList.Add(_v);
            // Unique IDs are required, since a repeat makes Dictionary.Add throw.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventSoloRobot> DataMap => _dataMap;
    public List<EventSoloRobot> DataList => _dataList;

    /// <summary>
    /// TryGetValue avoids a second lookup, and a miss gives null, so callers must check before use.
    /// </summary>
    public EventSoloRobot GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventSoloRobot Get(int key) => _dataMap[key];
    public EventSoloRobot this[int key] => _dataMap[key];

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
