/*
 * Reads FishCardDrop rows from JSON, listing them in source order and mapping each by its
 * CardBoxID rather than an ID. All lookups and the indexer take a CardBoxID, and Resolve and
 * TranslateText are forwarded to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishCardDrop rows, both in file order and keyed by CardBoxID.
/// </summary>
public sealed class TbFishCardDrop
{
    private readonly Dictionary<int, FishCardDrop> _dataMap;
    private readonly List<FishCardDrop> _dataList;
    
    public TbFishCardDrop(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishCardDrop>();
        _dataList = new List<FishCardDrop>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishCardDrop.DeserializeFishCardDrop(_row);
            _dataList.Add(_v);
            // Each CardBoxID can hold only one row, because a second row with the same CardBoxID
            // makes Dictionary.Add throw.
            _dataMap.Add(_v.CardBoxID, _v);
        }
    }

    public Dictionary<int, FishCardDrop> DataMap => _dataMap;
    public List<FishCardDrop> DataList => _dataList;

    public FishCardDrop GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an unknown CardBoxID.
    /// </summary>
    public FishCardDrop Get(int key) => _dataMap[key];
    public FishCardDrop this[int key] => _dataMap[key];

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
