/*
 * Loads EventPinballPoint rows from a JSON array, keeping them in file order and indexing them by
 * each row's SpinPoint value instead of an ID. Lookups, Resolve and TranslateText follow the same
 * list-then-map pattern as the ID-keyed tables.
 */
namespace cfg
{

/// <summary>
/// 弹跳活动积分表,垂直滑行(Pinball)
/// </summary>
public sealed partial class TbEventPinballPoint
{
    private readonly System.Collections.Generic.Dictionary<int, EventPinballPoint> _dataMap;
    private readonly System.Collections.Generic.List<EventPinballPoint> _dataList;
    
    public TbEventPinballPoint(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPinballPoint>();
        _dataList = new System.Collections.Generic.List<EventPinballPoint>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPinballPoint _v;
            _v = EventPinballPoint.DeserializeEventPinballPoint(_ele);
            _dataList.Add(_v);
            // Two rows with the same SpinPoint make Add throw, so that column must be unique.
            _dataMap.Add(_v.SpinPoint, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPinballPoint> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPinballPoint> DataList => _dataList;

    /// <summary>
    /// The key passed to GetOrDefault, Get and the indexer is a SpinPoint value; an unmatched one
    /// gives null here.
    /// </summary>
    public EventPinballPoint GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPinballPoint Get(int key) => _dataMap[key];
    public EventPinballPoint this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
        PostResolve();
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
    
    
    partial void PostResolve();
}
}
