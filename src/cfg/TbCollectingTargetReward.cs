/*
 * Deserializes a CollectingTargetReward from each child of the JSON node and stores it both in a
 * list in input order and in a dictionary keyed by TaskID. The two collections share each row by
 * reference, so work done by Resolve or TranslateText is seen through DataMap and DataList alike.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the CollectingTargetReward rows, both in file order and keyed by TaskID.
/// </summary>
public sealed class TbCollectingTargetReward
{
    private readonly Dictionary<int, CollectingTargetReward> _dataMap;
    private readonly List<CollectingTargetReward> _dataList;
    
    public TbCollectingTargetReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, CollectingTargetReward>();
        _dataList = new List<CollectingTargetReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = CollectingTargetReward.DeserializeCollectingTargetReward(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, CollectingTargetReward> DataMap => _dataMap;
    public List<CollectingTargetReward> DataList => _dataList;

    /// <summary>
    /// TryGetValue lets a missing TaskID return null, while Get and the indexer throw
    /// KeyNotFoundException for it.
    /// </summary>
    public CollectingTargetReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public CollectingTargetReward Get(int key) => _dataMap[key];
    public CollectingTargetReward this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Rows are translated in list order, with one call per row.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
