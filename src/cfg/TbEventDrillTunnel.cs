/*
 * Builds the EventDrillTunnel table from JSON, keyed by each row's integer Tunnel value, and
 * offers lookup by tunnel plus whole-table Resolve and TranslateText.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventDrillTunnel
{
    private readonly Dictionary<int, EventDrillTunnel> _dataMap;
    private readonly List<EventDrillTunnel> _dataList;
    
    public TbEventDrillTunnel(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventDrillTunnel>();
        _dataList = new List<EventDrillTunnel>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventDrillTunnel _v = EventDrillTunnel.DeserializeEventDrillTunnel(_row);
            _dataList.Add(_v);
            // Tunnel values must be unique; Dictionary.Add throws on a repeat and the table is not
            // built.
            _dataMap.Add(_v.Tunnel, _v);
        }
    }

    public Dictionary<int, EventDrillTunnel> DataMap => _dataMap;
    public List<EventDrillTunnel> DataList => _dataList;

    public EventDrillTunnel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventDrillTunnel Get(int key) => _dataMap[key];
    /// <summary>
    /// Throws KeyNotFoundException for a tunnel that has no row; use GetOrDefault to get null
    /// instead.
    /// </summary>
    public EventDrillTunnel this[int key] => _dataMap[key];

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
