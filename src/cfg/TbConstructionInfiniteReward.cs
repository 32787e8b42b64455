/*
 * Turns a JSON array into ConstructionInfiniteReward objects, storing each one once in a
 * source-order list and indexing the same instance by ID. The table adds nothing to the rows: it
 * offers lookup and fans Resolve and TranslateText out to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionInfiniteReward rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionInfiniteReward
{
    private readonly Dictionary<int, ConstructionInfiniteReward> _dataMap;
    private readonly List<ConstructionInfiniteReward> _dataList;
    
    public TbConstructionInfiniteReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionInfiniteReward>();
        _dataList = new List<ConstructionInfiniteReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionInfiniteReward.DeserializeConstructionInfiniteReward(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// DataMap and DataList return the live collections, so anything a caller adds or removes
    /// through one is not mirrored in the other.
    /// </summary>
    public Dictionary<int, ConstructionInfiniteReward> DataMap => _dataMap;
    public List<ConstructionInfiniteReward> DataList => _dataList;

    public ConstructionInfiniteReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Get and the indexer behave identically, throwing KeyNotFoundException for a missing ID.
    /// </summary>
    public ConstructionInfiniteReward Get(int key) => _dataMap[key];
    public ConstructionInfiniteReward this[int key] => _dataMap[key];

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
