/*
 * Reads EventShootingRangeMain rows from a JSON array into an ordered list and an ID-keyed
 * dictionary that share the same objects. Resolve hands every row the name-keyed table map before
 * calling PostResolve, and TranslateText passes the two-string callback to each row.
 */
namespace cfg
{

/// <summary>
/// 节目设置
/// </summary>
public sealed partial class TbEventShootingRangeMain
{
    private readonly System.Collections.Generic.Dictionary<int, EventShootingRangeMain> _dataMap;
    private readonly System.Collections.Generic.List<EventShootingRangeMain> _dataList;
    
    public TbEventShootingRangeMain(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventShootingRangeMain>();
        _dataList = new System.Collections.Generic.List<EventShootingRangeMain>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventShootingRangeMain _v;
            _v = EventShootingRangeMain.DeserializeEventShootingRangeMain(_ele);
            _dataList.Add(_v);
            // A repeated ID makes Add throw, so the constructor fails rather than keeping two rows
            // under one key.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventShootingRangeMain> DataMap => _dataMap;
    public System.Collections.Generic.List<EventShootingRangeMain> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing ID.
    /// </summary>
    public EventShootingRangeMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventShootingRangeMain Get(int key) => _dataMap[key];
    public EventShootingRangeMain this[int key] => _dataMap[key];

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
    
    
    /// <summary>
    /// Declared without a body here; if no other part of the class defines one, the call in Resolve
    /// has no effect.
    /// </summary>
    partial void PostResolve();
}
}
