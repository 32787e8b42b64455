/*
 * Reads EventCoupon rows from JSON into a list and an ID-keyed map that hold the same objects, so
 * a row changed through one is seen through the other.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventCoupon
{
    private readonly Dictionary<int, EventCoupon> _dataMap;
    private readonly List<EventCoupon> _dataList;
    
    public TbEventCoupon(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventCoupon>();
        _dataList = new List<EventCoupon>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventCoupon _v = EventCoupon.DeserializeEventCoupon(_row);
            _dataList.Add(_v);
            // A duplicate ID throws ArgumentException and loading stops.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, EventCoupon> DataMap => _dataMap;
    public List<EventCoupon> DataList => _dataList;

    public EventCoupon GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventCoupon Get(int key) => _dataMap[key];
    /// <summary>
    /// Indexer form of Get; throws when the ID is absent.
    /// </summary>
    public EventCoupon this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Every row gets the same translator; rows are visited in list order.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
