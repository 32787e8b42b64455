/*
 * Reads DiggingItemList rows out of a JSON array into an ID-keyed dictionary and an ordered list
 * that share the same row objects.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDiggingItemList
{
    private readonly Dictionary<int, DiggingItemList> _dataMap;
    private readonly List<DiggingItemList> _dataList;
    
    public TbDiggingItemList(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingItemList>();
        _dataList = new List<DiggingItemList>();
        
        // An empty JSON array leaves both collections empty, and every lookup then misses.
        foreach(JSONNode _row in _json.Children)
        {
            DiggingItemList _v = DiggingItemList.DeserializeDiggingItemList(_row);
            _dataList.Add(_v);
            // Because the dictionary is filled after the list, a duplicate ID throws only once the
            // row has already been listed, but the constructor exits either way.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, DiggingItemList> DataMap => _dataMap;
    public List<DiggingItemList> DataList => _dataList;

    public DiggingItemList GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DiggingItemList Get(int key) => _dataMap[key];
    public DiggingItemList this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
