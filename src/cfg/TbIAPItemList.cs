/*
 * Loads IAPItemList rows from a JSON node, deserializing each child and keeping it both in input
 * order and in a dictionary keyed by ID, the two sharing instances. Get and the indexer throw on a
 * missing ID and GetOrDefault returns null. Resolve and TranslateText visit each row through the
 * list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the IAPItemList rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbIAPItemList
{
    private readonly Dictionary<int, IAPItemList> _dataMap;
    private readonly List<IAPItemList> _dataList;
    
    public TbIAPItemList(JSONNode _json)
    {
        _dataMap = new Dictionary<int, IAPItemList>();
        _dataList = new List<IAPItemList>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = IAPItemList.DeserializeIAPItemList(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, IAPItemList> DataMap => _dataMap;
    /// <summary>
    /// Returns the same list instance the table uses, not a copy.
    /// </summary>
    public List<IAPItemList> DataList => _dataList;

    public IAPItemList GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public IAPItemList Get(int key) => _dataMap[key];
    public IAPItemList this[int key] => _dataMap[key];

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
