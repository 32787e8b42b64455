/*
 * Turns each child of a JSON array into a RankReward, appending it to a list that keeps input
 * order and mapping the same object by ID. Resolve and TranslateText then pass the shared tables
 * or the translator to each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RankReward rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRankReward
{
    private readonly Dictionary<int, RankReward> _dataMap;
    private readonly List<RankReward> _dataList;
    
    public TbRankReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RankReward>();
        _dataList = new List<RankReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RankReward.DeserializeRankReward(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RankReward> DataMap => _dataMap;
    public List<RankReward> DataList => _dataList;

    /// <summary>
    /// Null for a missing ID; Get and the indexer throw KeyNotFoundException instead.
    /// </summary>
    public RankReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RankReward Get(int key) => _dataMap[key];
    public RankReward this[int key] => _dataMap[key];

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
