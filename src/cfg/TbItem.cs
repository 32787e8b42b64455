/*
 * Builds the Item table from a JSON array node: one Item per child, stored in input order and in a
 * dictionary keyed by ID that refers to the same objects. The three lookup members read the
 * dictionary; Resolve and TranslateText forward to each row via the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Item rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbItem
{
    private readonly Dictionary<int, Item> _dataMap;
    private readonly List<Item> _dataList;
    
    public TbItem(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Item>();
        _dataList = new List<Item>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Item.DeserializeItem(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Item> DataMap => _dataMap;
    public List<Item> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has the key, e.g. GetOrDefault(-1) if no ID is -1.
    /// </summary>
    public Item GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Item Get(int key) => _dataMap[key];
    public Item this[int key] => _dataMap[key];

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
