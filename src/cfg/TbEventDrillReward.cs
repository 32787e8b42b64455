/*
 * Stores EventDrillReward rows parsed from a JSON array, keyed by TaskID, with a list that
 * preserves the JSON order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventDrillReward
{
    private readonly Dictionary<int, EventDrillReward> _dataMap;
    private readonly List<EventDrillReward> _dataList;
    
    public TbEventDrillReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventDrillReward>();
        _dataList = new List<EventDrillReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventDrillReward _v = EventDrillReward.DeserializeEventDrillReward(_row);
            _dataList.Add(_v);
            // Two rows with the same TaskID make Add throw, so construction fails and no table is
            // returned.
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, EventDrillReward> DataMap => _dataMap;
    public List<EventDrillReward> DataList => _dataList;

    /// <summary>
    /// Null signals an unknown TaskID; Get throws KeyNotFoundException in that case.
    /// </summary>
    public EventDrillReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventDrillReward Get(int key) => _dataMap[key];
    public EventDrillReward this[int key] => _dataMap[key];

    /// <summary>
    /// Passes the tables dictionary to each row, in list order.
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
