/*
 * Loads ItemShow rows from a JSON node, one per child, keeping them in input order and in a
 * dictionary keyed by each row's Id property. Lookups read the dictionary; Resolve and
 * TranslateText forward their argument to every row via the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ItemShow rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbItemShow
{
    private readonly Dictionary<int, ItemShow> _dataMap;
    private readonly List<ItemShow> _dataList;
    
    public TbItemShow(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ItemShow>();
        _dataList = new List<ItemShow>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ItemShow.DeserializeItemShow(_row);
            _dataList.Add(_v);
            // Keys on Id rather than ID; a repeated Id throws ArgumentException and stops
            // construction.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, ItemShow> DataMap => _dataMap;
    public List<ItemShow> DataList => _dataList;

    /// <summary>
    /// Returns null for an Id with no row.
    /// </summary>
    public ItemShow GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ItemShow Get(int key) => _dataMap[key];
    public ItemShow this[int key] => _dataMap[key];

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
