/*
 * Reads FishDash rows from a JSON array, keeping them in a list in source order and in a map keyed
 * by each row's Type. Lookups take a Type value, and Resolve and TranslateText are passed on to
 * every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishDash rows, both in file order and keyed by Type.
/// </summary>
public sealed class TbFishDash
{
    private readonly Dictionary<int, FishDash> _dataMap;
    private readonly List<FishDash> _dataList;
    
    public TbFishDash(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishDash>();
        _dataList = new List<FishDash>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishDash.DeserializeFishDash(_row);
            _dataList.Add(_v);
            // Type must be unique per row, since a repeated Type makes Dictionary.Add throw.
            _dataMap.Add(_v.Type, _v);
        }
    }

    public Dictionary<int, FishDash> DataMap => _dataMap;
    public List<FishDash> DataList => _dataList;

    /// <summary>
    /// Returns null for a Type with no row instead of throwing.
    /// </summary>
    public FishDash GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishDash Get(int key) => _dataMap[key];
    public FishDash this[int key] => _dataMap[key];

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
