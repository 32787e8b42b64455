/*
 * Builds Box rows from each child of the JSON node, storing every instance in an ordered list and
 * in a dictionary keyed by ID. Lookups read the dictionary, and Resolve and TranslateText loop
 * over the list and delegate to each Box.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Box rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbBox
{
    private readonly Dictionary<int, Box> _dataMap;
    private readonly List<Box> _dataList;
    
    public TbBox(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Box>();
        _dataList = new List<Box>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Box.DeserializeBox(_row);
            _dataList.Add(_v);
            // A repeated ID makes Add throw, so the constructor fails rather than keeping two rows
            // under one key.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Box> DataMap => _dataMap;
    public List<Box> DataList => _dataList;

    public Box GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Box Get(int key) => _dataMap[key];
    /// <summary>
    /// The indexer behaves exactly like Get and throws the same KeyNotFoundException on a missing
    /// ID.
    /// </summary>
    public Box this[int key] => _dataMap[key];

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
