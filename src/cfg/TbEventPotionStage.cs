/*
 * Keeps EventPotionStage rows read from a JSON array in both an ID-keyed dictionary and an ordered
 * list. The list drives Resolve and TranslateText, and the dictionary serves GetOrDefault, Get and
 * the indexer.
 */
namespace cfg
{

/// <summary>
/// 阶段配置表
/// </summary>
public sealed partial class TbEventPotionStage
{
    private readonly System.Collections.Generic.Dictionary<int, EventPotionStage> _dataMap;
    private readonly System.Collections.Generic.List<EventPotionStage> _dataList;
    
    public TbEventPotionStage(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPotionStage>();
        _dataList = new System.Collections.Generic.List<EventPotionStage>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPotionStage _v;
            _v = EventPotionStage.DeserializeEventPotionStage(_ele);
            _dataList.Add(_v);
            // An ID appearing twice throws from Add and fails construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPotionStage> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPotionStage> DataList => _dataList;

    /// <summary>
    /// A missing ID returns null, where Get would throw KeyNotFoundException.
    /// </summary>
    public EventPotionStage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPotionStage Get(int key) => _dataMap[key];
    public EventPotionStage this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // Each row receives the shared map of tables keyed by name and resolves its own
        // references; PostResolve waits until all of them have finished.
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
