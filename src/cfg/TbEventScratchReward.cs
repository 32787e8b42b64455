/*
 * Loads EventScratchReward rows from a JSON array and indexes them by TaskID, not by an ID column,
 * while also keeping them in file order. Every lookup member therefore takes a TaskID, and Resolve
 * and TranslateText walk the ordered list.
 */
namespace cfg
{

/// <summary>
/// 刮刮卡任务完成奖励表
/// </summary>
public sealed partial class TbEventScratchReward
{
    private readonly System.Collections.Generic.Dictionary<int, EventScratchReward> _dataMap;
    private readonly System.Collections.Generic.List<EventScratchReward> _dataList;
    
    public TbEventScratchReward(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventScratchReward>();
        _dataList = new System.Collections.Generic.List<EventScratchReward>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventScratchReward _v;
            _v = EventScratchReward.DeserializeEventScratchReward(_ele);
            _dataList.Add(_v);
            // Each TaskID may appear only once; a repeat makes Add throw ArgumentException.
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventScratchReward> DataMap => _dataMap;
    public System.Collections.Generic.List<EventScratchReward> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has that TaskID; Get and the indexer throw KeyNotFoundException for
    /// the same key.
    /// </summary>
    public EventScratchReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventScratchReward Get(int key) => _dataMap[key];
    public EventScratchReward this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
        // Runs only after every row has resolved.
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
