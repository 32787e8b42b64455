/*
 * Deserializes every child of a JSON node into a JoinUs row and keeps it both in a list, in input
 * order, and in a dictionary keyed by ID. Lookups read the dictionary, and Resolve and
 * TranslateText hand their argument to each row through the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the JoinUs rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbJoinUs
{
    private readonly Dictionary<int, JoinUs> _dataMap;
    private readonly List<JoinUs> _dataList;
    
    public TbJoinUs(JSONNode _json)
    {
        _dataMap = new Dictionary<int, JoinUs>();
        _dataList = new List<JoinUs>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = JoinUs.DeserializeJoinUs(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// The internal dictionary is returned as is, so callers share and can alter it.
    /// </summary>
    public Dictionary<int, JoinUs> DataMap => _dataMap;
    public List<JoinUs> DataList => _dataList;

    public JoinUs GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public JoinUs Get(int key) => _dataMap[key];
    public JoinUs this[int key] => _dataMap[key];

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
