/*
 * Loads EventPartnerComponent rows from a JSON array into a list that keeps file order and a
 * dictionary keyed by each row's ID, then serves lookups by key. Resolve must run after every
 * table is built so rows can link to other tables, and TranslateText hands the text callback to
 * each row.
 */
namespace cfg
{

/// <summary>
/// 事件的组件设置,目前固定的
/// </summary>
public sealed partial class TbEventPartnerComponent
{
    private readonly System.Collections.Generic.Dictionary<int, EventPartnerComponent> _dataMap;
    private readonly System.Collections.Generic.List<EventPartnerComponent> _dataList;
    
    public TbEventPartnerComponent(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPartnerComponent>();
        _dataList = new System.Collections.Generic.List<EventPartnerComponent>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPartnerComponent _v;
            _v = EventPartnerComponent.DeserializeEventPartnerComponent(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException when two rows share an ID, which aborts
            // construction of the whole table.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPartnerComponent> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPartnerComponent> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent key, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public EventPartnerComponent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPartnerComponent Get(int key) => _dataMap[key];
    public EventPartnerComponent this[int key] => _dataMap[key];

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
