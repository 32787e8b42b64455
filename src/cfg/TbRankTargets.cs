/*
 * Builds RankTargets rows from a JSON array and indexes them by TaskID; every row is one object
 * held by both the ordered list and the dictionary. Resolve and TranslateText forward the shared
 * tables or translator to each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RankTargets rows, both in file order and keyed by TaskID.
/// </summary>
public sealed class TbRankTargets
{
    private readonly Dictionary<int, RankTargets> _dataMap;
    private readonly List<RankTargets> _dataList;
    
    public TbRankTargets(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RankTargets>();
        _dataList = new List<RankTargets>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RankTargets.DeserializeRankTargets(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, RankTargets> DataMap => _dataMap;
    public List<RankTargets> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has this TaskID, whereas Get and the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public RankTargets GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RankTargets Get(int key) => _dataMap[key];
    public RankTargets this[int key] => _dataMap[key];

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
