/*
 * Turns a JSON array of EventPinballReward rows into a dictionary keyed by ID and a list in array
 * order. After every table is constructed, Resolve lets each row bind references through the
 * name-keyed table map and then calls PostResolve. TranslateText passes a string callback to each
 * row.
 */
namespace cfg
{

/// <summary>
/// 弹珠玩法活动奖励表,垂直滑行(Pinball)
/// </summary>
public sealed partial class TbEventPinballReward
{
    private readonly System.Collections.Generic.Dictionary<int, EventPinballReward> _dataMap;
    private readonly System.Collections.Generic.List<EventPinballReward> _dataList;
    
    public TbEventPinballReward(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPinballReward>();
        _dataList = new System.Collections.Generic.List<EventPinballReward>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPinballReward _v;
            _v = EventPinballReward.DeserializeEventPinballReward(_ele);
            _dataList.Add(_v);
            // Duplicate IDs throw ArgumentException from Add, failing the load.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPinballReward> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPinballReward> DataList => _dataList;

    public EventPinballReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an unknown ID; use GetOrDefault to get null instead.
    /// </summary>
    public EventPinballReward Get(int key) => _dataMap[key];
    public EventPinballReward this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            // Rows resolve one by one in list order; an exception from any row stops the loop
            // before PostResolve runs.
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
