/*
 * Deserializes CDKey rows from a JSON node's children and stores them in a list and in a
 * dictionary keyed by GroupID. Each GroupID maps to exactly one row, since Add rejects repeats
 * during construction. Resolve and TranslateText forward to every row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the CDKey rows, both in file order and keyed by GroupID.
/// </summary>
public sealed class TbCDKey
{
    private readonly Dictionary<int, CDKey> _dataMap;
    private readonly List<CDKey> _dataList;
    
    public TbCDKey(JSONNode _json)
    {
        _dataMap = new Dictionary<int, CDKey>();
        _dataList = new List<CDKey>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = CDKey.DeserializeCDKey(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.GroupID, _v);
        }
    }

    public Dictionary<int, CDKey> DataMap => _dataMap;
    public List<CDKey> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has the given GroupID, so callers must check the result before
    /// using it.
    /// </summary>
    public CDKey GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public CDKey Get(int key) => _dataMap[key];
    public CDKey this[int key] => _dataMap[key];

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
