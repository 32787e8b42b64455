/*
 * Parses a JSON array into EventPotionMain rows, listing them in order and mapping each by ID. Use
 * GetOrDefault when a key may be absent, because Get and the indexer throw instead. Resolve must
 * follow the construction of every table it might reference.
 */
namespace cfg
{

/// <summary>
/// 喝药玩法活动和总表
/// </summary>
public sealed partial class TbEventPotionMain
{
    private readonly System.Collections.Generic.Dictionary<int, EventPotionMain> _dataMap;
    private readonly System.Collections.Generic.List<EventPotionMain> _dataList;
    
    public TbEventPotionMain(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPotionMain>();
        _dataList = new System.Collections.Generic.List<EventPotionMain>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPotionMain _v;
            _v = EventPotionMain.DeserializeEventPotionMain(_ele);
            _dataList.Add(_v);
            // Dictionary.Add rejects a duplicate ID with ArgumentException, so the table is never
            // built from such data.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPotionMain> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPotionMain> DataList => _dataList;

    public EventPotionMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPotionMain Get(int key) => _dataMap[key];
    public EventPotionMain this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
        // PostResolve runs after every row has resolved, so a body for it may rely on all rows'
        // references being bound.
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
