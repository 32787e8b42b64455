/*
 * Reads EventPinballMain rows from a JSON array into an ID-keyed dictionary plus a list in source
 * order. Lookup is by ID through GetOrDefault, Get or the indexer. Resolve links rows to the other
 * tables passed in by name and then runs PostResolve.
 */
namespace cfg
{

/// <summary>
/// 弹珠玩法活动总表,垂直滑行(Pinball)
/// </summary>
public sealed partial class TbEventPinballMain
{
    private readonly System.Collections.Generic.Dictionary<int, EventPinballMain> _dataMap;
    private readonly System.Collections.Generic.List<EventPinballMain> _dataList;
    
    /// <summary>
    /// An empty array yields an empty table: both collections stay empty and every Get call throws.
    /// </summary>
    public TbEventPinballMain(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPinballMain>();
        _dataList = new System.Collections.Generic.List<EventPinballMain>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPinballMain _v;
            _v = EventPinballMain.DeserializeEventPinballMain(_ele);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPinballMain> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPinballMain> DataList => _dataList;

    /// <summary>
    /// Returns null on a miss; Get and this[] share the same throwing dictionary lookup.
    /// </summary>
    public EventPinballMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPinballMain Get(int key) => _dataMap[key];
    public EventPinballMain this[int key] => _dataMap[key];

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
