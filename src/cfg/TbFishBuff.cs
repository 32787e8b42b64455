/*
 * Deserializes each JSON child into a FishBuff row, keeping the rows in array order in a list and
 * by ID in a map. The table forwards Resolve and TranslateText to each row and offers lookups that
 * either throw or return null on a miss.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishBuff rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishBuff
{
    private readonly Dictionary<int, FishBuff> _dataMap;
    private readonly List<FishBuff> _dataList;
    
    public TbFishBuff(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishBuff>();
        _dataList = new List<FishBuff>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishBuff.DeserializeFishBuff(_row);
            _dataList.Add(_v);
            // A duplicate ID makes this Add throw, ending construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// These return the live collections, not copies.
    /// </summary>
    public Dictionary<int, FishBuff> DataMap => _dataMap;
    public List<FishBuff> DataList => _dataList;

    public FishBuff GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishBuff Get(int key) => _dataMap[key];
    public FishBuff this[int key] => _dataMap[key];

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
