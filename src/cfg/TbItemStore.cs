/*
 * Builds the ItemStore table from the children of a JSON node: each is deserialized, appended to a
 * list and stored in a dictionary under its Id. Get and the indexer throw on an unknown Id,
 * GetOrDefault returns null, and Resolve and TranslateText visit each row in input order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ItemStore rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbItemStore
{
    private readonly Dictionary<int, ItemStore> _dataMap;
    private readonly List<ItemStore> _dataList;
    
    public TbItemStore(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ItemStore>();
        _dataList = new List<ItemStore>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ItemStore.DeserializeItemStore(_row);
            _dataList.Add(_v);
            // Two rows with the same Id make this Add throw ArgumentException.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, ItemStore> DataMap => _dataMap;
    public List<ItemStore> DataList => _dataList;

    public ItemStore GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ItemStore Get(int key) => _dataMap[key];
    public ItemStore this[int key] => _dataMap[key];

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
