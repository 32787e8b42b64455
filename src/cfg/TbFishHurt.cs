/*
 * Builds a FishHurt lookup from a JSON node: each child becomes one row, appended to a list and
 * added to a dictionary under its ID. The list keeps input order for Resolve and TranslateText,
 * which hand their argument to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishHurt rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishHurt
{
    private readonly Dictionary<int, FishHurt> _dataMap;
    private readonly List<FishHurt> _dataList;
    
    public TbFishHurt(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishHurt>();
        _dataList = new List<FishHurt>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishHurt.DeserializeFishHurt(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishHurt> DataMap => _dataMap;
    public List<FishHurt> DataList => _dataList;

    public FishHurt GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishHurt Get(int key) => _dataMap[key];
    /// <summary>
    /// Same as Get: an absent key, such as 0 when no row has ID 0, throws KeyNotFoundException.
    /// </summary>
    public FishHurt this[int key] => _dataMap[key];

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
