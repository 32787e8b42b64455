/*
 * Builds an ID-keyed index and an ordered list over EventPartnerMain rows read from a JSON array.
 * Callers construct it, call Resolve once all tables exist, then look rows up by ID or walk
 * DataList in file order.
 */
namespace cfg
{

/// <summary>
/// 舰队事件主表
/// </summary>
public sealed partial class TbEventPartnerMain
{
    private readonly System.Collections.Generic.Dictionary<int, EventPartnerMain> _dataMap;
    private readonly System.Collections.Generic.List<EventPartnerMain> _dataList;
    
    public TbEventPartnerMain(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPartnerMain>();
        _dataList = new System.Collections.Generic.List<EventPartnerMain>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPartnerMain _v;
            _v = EventPartnerMain.DeserializeEventPartnerMain(_ele);
            _dataList.Add(_v);
            // A repeated ID makes Dictionary.Add throw, so IDs must be unique across the array.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPartnerMain> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPartnerMain> DataList => _dataList;

    public EventPartnerMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Unlike GetOrDefault, which yields null, this throws KeyNotFoundException for a missing ID.
    /// </summary>
    public EventPartnerMain Get(int key) => _dataMap[key];
    public EventPartnerMain this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
        // Called after the loop so a PostResolve body sees every row already resolved; if no part
        // of the class supplies one, the call does nothing.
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
