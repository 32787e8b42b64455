/*
 * Builds a lookup of EventShootingRangeStage rows by ID from a JSON array and also keeps the rows
 * in their array order. Create it, run Resolve after all tables are constructed, then read stages
 * through GetOrDefault, Get or the indexer.
 */
namespace cfg
{

/// <summary>
/// 打靶场阶段
/// </summary>
public sealed partial class TbEventShootingRangeStage
{
    private readonly System.Collections.Generic.Dictionary<int, EventShootingRangeStage> _dataMap;
    private readonly System.Collections.Generic.List<EventShootingRangeStage> _dataList;
    
    public TbEventShootingRangeStage(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventShootingRangeStage>();
        _dataList = new System.Collections.Generic.List<EventShootingRangeStage>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventShootingRangeStage _v;
            _v = EventShootingRangeStage.DeserializeEventShootingRangeStage(_ele);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException when a stage ID repeats.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventShootingRangeStage> DataMap => _dataMap;
    public System.Collections.Generic.List<EventShootingRangeStage> DataList => _dataList;

    public EventShootingRangeStage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an absent ID; GetOrDefault returns null in that case.
    /// </summary>
    public EventShootingRangeStage Get(int key) => _dataMap[key];
    public EventShootingRangeStage this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            // Rows resolve in list order; if one throws, later rows stay unresolved and
            // PostResolve is skipped.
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
