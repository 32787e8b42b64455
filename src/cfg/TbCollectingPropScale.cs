/*
 * Turns each child of a JSON node into a CollectingPropScale and keeps the rows both in input
 * order and in a dictionary keyed by Quality. Because Quality is the key, each quality value maps
 * to at most one row. Lookups read the dictionary, and Resolve and TranslateText pass over the
 * list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the CollectingPropScale rows, both in file order and keyed by Quality.
/// </summary>
public sealed class TbCollectingPropScale
{
    private readonly Dictionary<int, CollectingPropScale> _dataMap;
    private readonly List<CollectingPropScale> _dataList;
    
    public TbCollectingPropScale(JSONNode _json)
    {
        _dataMap = new Dictionary<int, CollectingPropScale>();
        _dataList = new List<CollectingPropScale>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = CollectingPropScale.DeserializeCollectingPropScale(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Quality, _v);
        }
    }

    public Dictionary<int, CollectingPropScale> DataMap => _dataMap;
    public List<CollectingPropScale> DataList => _dataList;

    /// <summary>
    /// For example, with rows for Quality 1 and 2, GetOrDefault(3) returns null instead of
    /// throwing.
    /// </summary>
    public CollectingPropScale GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public CollectingPropScale Get(int key) => _dataMap[key];
    public CollectingPropScale this[int key] => _dataMap[key];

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
