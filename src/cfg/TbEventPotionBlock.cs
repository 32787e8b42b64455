/*
 * Stores EventPotionBlock rows parsed from a JSON array, indexed by ID and also kept in array
 * order. Construct it from the array, call Resolve once all tables are loaded, then query by ID.
 */
namespace cfg
{

/// <summary>
/// 喝药块活动
/// </summary>
public sealed partial class TbEventPotionBlock
{
    private readonly System.Collections.Generic.Dictionary<int, EventPotionBlock> _dataMap;
    private readonly System.Collections.Generic.List<EventPotionBlock> _dataList;
    
    public TbEventPotionBlock(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPotionBlock>();
        _dataList = new System.Collections.Generic.List<EventPotionBlock>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPotionBlock _v;
            _v = EventPotionBlock.DeserializeEventPotionBlock(_ele);
            _dataList.Add(_v);
            // IDs must be unique; a repeat makes Dictionary.Add throw and the constructor fail.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Returns the same dictionary the table uses, so changes made through it show up in every
    /// later lookup.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, EventPotionBlock> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPotionBlock> DataList => _dataList;

    /// <summary>
    /// Yields null for an ID with no row.
    /// </summary>
    public EventPotionBlock GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPotionBlock Get(int key) => _dataMap[key];
    public EventPotionBlock this[int key] => _dataMap[key];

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
