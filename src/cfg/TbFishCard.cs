/*
 * Builds the FishCard table from a JSON array: each row is deserialized, appended to a list in
 * source order and indexed by ID in a map of the same objects. Resolve and TranslateText hand
 * their argument to every row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishCard rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishCard
{
    private readonly Dictionary<int, FishCard> _dataMap;
    private readonly List<FishCard> _dataList;
    
    public TbFishCard(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishCard>();
        _dataList = new List<FishCard>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishCard.DeserializeFishCard(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishCard> DataMap => _dataMap;
    public List<FishCard> DataList => _dataList;

    /// <summary>
    /// For example, GetOrDefault(12) returns null when no row has ID 12, where Get(12) would throw
    /// KeyNotFoundException.
    /// </summary>
    public FishCard GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishCard Get(int key) => _dataMap[key];
    public FishCard this[int key] => _dataMap[key];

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
