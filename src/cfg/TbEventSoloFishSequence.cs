/*
 * Turns a JSON array into EventSoloFishSequence rows, held in file order in a list and by ID in a
 * dictionary. Lookups go by ID, Resolve and TranslateText walk the list, and PostResolve runs once
 * every row has resolved.
 */
namespace cfg
{

/// <summary>
/// 活动专用定制鱼群索引表
/// </summary>
public sealed partial class TbEventSoloFishSequence
{
    private readonly System.Collections.Generic.Dictionary<int, EventSoloFishSequence> _dataMap;
    private readonly System.Collections.Generic.List<EventSoloFishSequence> _dataList;
    
    public TbEventSoloFishSequence(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventSoloFishSequence>();
        _dataList = new System.Collections.Generic.List<EventSoloFishSequence>();
        
        // An empty array leaves both collections empty.
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventSoloFishSequence _v;
            _v = EventSoloFishSequence.DeserializeEventSoloFishSequence(_ele);
            _dataList.Add(_v);
            // Each ID must be unique; a repeat makes Dictionary.Add throw and the table is never
            // created.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventSoloFishSequence> DataMap => _dataMap;
    public System.Collections.Generic.List<EventSoloFishSequence> DataList => _dataList;

    /// <summary>
    /// Null means no row has that ID; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public EventSoloFishSequence GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventSoloFishSequence Get(int key) => _dataMap[key];
    public EventSoloFishSequence this[int key] => _dataMap[key];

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
