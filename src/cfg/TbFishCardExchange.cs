/*
 * Loads FishCardExchange rows from JSON into a source-order list and a map keyed by each row's
 * Quality. Lookup therefore takes a Quality value, and Resolve and TranslateText visit every row
 * in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishCardExchange rows, both in file order and keyed by Quality.
/// </summary>
public sealed class TbFishCardExchange
{
    private readonly Dictionary<int, FishCardExchange> _dataMap;
    private readonly List<FishCardExchange> _dataList;
    
    public TbFishCardExchange(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishCardExchange>();
        _dataList = new List<FishCardExchange>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishCardExchange.DeserializeFishCardExchange(_row);
            _dataList.Add(_v);
            // Only one row per Quality is allowed: two rows with Quality 3 make Dictionary.Add
            // throw and construction fail.
            _dataMap.Add(_v.Quality, _v);
        }
    }

    public Dictionary<int, FishCardExchange> DataMap => _dataMap;
    public List<FishCardExchange> DataList => _dataList;

    /// <summary>
    /// An unlisted Quality gives null here, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public FishCardExchange GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishCardExchange Get(int key) => _dataMap[key];
    public FishCardExchange this[int key] => _dataMap[key];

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
