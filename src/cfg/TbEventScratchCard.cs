/*
 * Deserializes EventScratchCard rows from a JSON array, keyed by ID in a dictionary and kept in
 * file order in a list. Resolve should follow the build of all tables, and lookups then go by card
 * ID.
 */
namespace cfg
{

/// <summary>
/// 刮刮卡卡片表
/// </summary>
public sealed partial class TbEventScratchCard
{
    private readonly System.Collections.Generic.Dictionary<int, EventScratchCard> _dataMap;
    private readonly System.Collections.Generic.List<EventScratchCard> _dataList;
    
    public TbEventScratchCard(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventScratchCard>();
        _dataList = new System.Collections.Generic.List<EventScratchCard>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventScratchCard _v;
            _v = EventScratchCard.DeserializeEventScratchCard(_ele);
            _dataList.Add(_v);
            // Add throws on a repeated ID, so card IDs must be unique.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventScratchCard> DataMap => _dataMap;
    public System.Collections.Generic.List<EventScratchCard> DataList => _dataList;

    /// <summary>
    /// Returns null when the ID is absent.
    /// </summary>
    public EventScratchCard GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventScratchCard Get(int key) => _dataMap[key];
    public EventScratchCard this[int key] => _dataMap[key];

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
        // Rows receive the same translator in list order; this method adds no logic of its own.
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
    
    
    partial void PostResolve();
}
}
