/*
 * Reads ResourceStore rows from a JSON array, keeping each deserialized row in a list in input
 * order and in a dictionary under its Id. Resolve and TranslateText loop over the list, handing
 * every row the shared tables or translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ResourceStore rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbResourceStore
{
    private readonly Dictionary<int, ResourceStore> _dataMap;
    private readonly List<ResourceStore> _dataList;
    
    public TbResourceStore(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ResourceStore>();
        _dataList = new List<ResourceStore>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ResourceStore.DeserializeResourceStore(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    /// <summary>
    /// Both properties expose the live collections, so adding to one through its getter does not
    /// update the other.
    /// </summary>
    public Dictionary<int, ResourceStore> DataMap => _dataMap;
    public List<ResourceStore> DataList => _dataList;

    public ResourceStore GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ResourceStore Get(int key) => _dataMap[key];
    public ResourceStore this[int key] => _dataMap[key];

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
