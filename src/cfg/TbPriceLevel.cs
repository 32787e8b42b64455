/*
 * Holds PriceLevel rows read from a JSON array: every child becomes one object that is appended to
 * a list in input order and stored in a dictionary under its ID. Resolve and TranslateText forward
 * the tables or translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PriceLevel rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPriceLevel
{
    private readonly Dictionary<int, PriceLevel> _dataMap;
    private readonly List<PriceLevel> _dataList;
    
    public TbPriceLevel(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PriceLevel>();
        _dataList = new List<PriceLevel>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PriceLevel.DeserializePriceLevel(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PriceLevel> DataMap => _dataMap;
    public List<PriceLevel> DataList => _dataList;

    /// <summary>
    /// Empty input leaves both collections empty, so every key then returns null here while Get
    /// throws.
    /// </summary>
    public PriceLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PriceLevel Get(int key) => _dataMap[key];
    public PriceLevel this[int key] => _dataMap[key];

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
