/*
 * Reads HeistItem rows from a JSON node, one per child, into an ordered list and an ID-keyed
 * dictionary holding the same instances. The dictionary answers lookups; the list drives Resolve
 * and TranslateText, which only forward their argument to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the HeistItem rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbHeistItem
{
    private readonly Dictionary<int, HeistItem> _dataMap;
    private readonly List<HeistItem> _dataList;
    
    public TbHeistItem(JSONNode _json)
    {
        _dataMap = new Dictionary<int, HeistItem>();
        _dataList = new List<HeistItem>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = HeistItem.DeserializeHeistItem(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, HeistItem> DataMap => _dataMap;
    public List<HeistItem> DataList => _dataList;

    public HeistItem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an absent ID; GetOrDefault is the non-throwing form.
    /// </summary>
    public HeistItem Get(int key) => _dataMap[key];
    public HeistItem this[int key] => _dataMap[key];

    /// <summary>
    /// Rows are visited in input order, and each receives the same tables dictionary.
    /// </summary>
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
