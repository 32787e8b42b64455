/*
 * Loads PokerPointReward rows from a JSON array and keys them by TaskID; each row is one object
 * shared by the ordered list and the dictionary. Resolve and TranslateText forward the tables or
 * translator to each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerPointReward rows, both in file order and keyed by TaskID.
/// </summary>
public sealed class TbPokerPointReward
{
    private readonly Dictionary<int, PokerPointReward> _dataMap;
    private readonly List<PokerPointReward> _dataList;
    
    public TbPokerPointReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerPointReward>();
        _dataList = new List<PokerPointReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerPointReward.DeserializePokerPointReward(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, PokerPointReward> DataMap => _dataMap;
    public List<PokerPointReward> DataList => _dataList;

    /// <summary>
    /// Yields null for a TaskID with no row; Get and the indexer throw KeyNotFoundException in that
    /// case.
    /// </summary>
    public PokerPointReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerPointReward Get(int key) => _dataMap[key];
    public PokerPointReward this[int key] => _dataMap[key];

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
