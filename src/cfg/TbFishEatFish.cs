/*
 * Loads FishEatFish rows from the children of a JSON node and keeps each one twice by reference,
 * once in a list in input order and once in a dictionary keyed by ID. Lookups read the dictionary;
 * Resolve and TranslateText walk the list and forward their argument to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishEatFish rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishEatFish
{
    private readonly Dictionary<int, FishEatFish> _dataMap;
    private readonly List<FishEatFish> _dataList;
    
    public TbFishEatFish(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishEatFish>();
        _dataList = new List<FishEatFish>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishEatFish.DeserializeFishEatFish(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishEatFish> DataMap => _dataMap;
    public List<FishEatFish> DataList => _dataList;

    /// <summary>
    /// A missing key yields null here, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public FishEatFish GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishEatFish Get(int key) => _dataMap[key];
    public FishEatFish this[int key] => _dataMap[key];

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
