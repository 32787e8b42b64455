/*
 * Reads ItemDropPackage rows from the children of a JSON node, deserializing each one and
 * recording it in a list and in an ID-keyed dictionary. Both collections reference the same rows,
 * so a row reached through the list during Resolve or TranslateText is the same object that
 * lookups return.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ItemDropPackage rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbItemDropPackage
{
    private readonly Dictionary<int, ItemDropPackage> _dataMap;
    private readonly List<ItemDropPackage> _dataList;
    
    public TbItemDropPackage(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ItemDropPackage>();
        _dataList = new List<ItemDropPackage>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ItemDropPackage.DeserializeItemDropPackage(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ItemDropPackage> DataMap => _dataMap;
    public List<ItemDropPackage> DataList => _dataList;

    public ItemDropPackage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ItemDropPackage Get(int key) => _dataMap[key];
    /// <summary>
    /// Throws KeyNotFoundException for an unknown ID, as Get does.
    /// </summary>
    public ItemDropPackage this[int key] => _dataMap[key];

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
