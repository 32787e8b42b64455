/*
 * Indexes EventPotionBottle rows by ID after deserializing each element of a JSON array, and keeps
 * the same rows in a list in source order. Resolve and TranslateText visit rows through that list,
 * so each of them reaches every row exactly once.
 */
namespace cfg
{

/// <summary>
/// 药瓶id表
/// </summary>
public sealed partial class TbEventPotionBottle
{
    private readonly System.Collections.Generic.Dictionary<int, EventPotionBottle> _dataMap;
    private readonly System.Collections.Generic.List<EventPotionBottle> _dataList;
    
    public TbEventPotionBottle(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPotionBottle>();
        _dataList = new System.Collections.Generic.List<EventPotionBottle>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPotionBottle _v;
            _v = EventPotionBottle.DeserializeEventPotionBottle(_ele);
            _dataList.Add(_v);
            // A second row with an ID already present makes Add throw ArgumentException.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPotionBottle> DataMap => _dataMap;
    /// <summary>
    /// The list shares its row objects with DataMap, so iterating it sees the same instances a key
    /// lookup returns.
    /// </summary>
    public System.Collections.Generic.List<EventPotionBottle> DataList => _dataList;

    public EventPotionBottle GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPotionBottle Get(int key) => _dataMap[key];
    public EventPotionBottle this[int key] => _dataMap[key];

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
