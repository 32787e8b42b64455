/*
 * Builds Casino rows from the children of the JSON node, adding each one to an ordered list and to
 * an ID-keyed dictionary that shares the instance. The list feeds the Resolve and TranslateText
 * passes, and the dictionary answers lookups.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Casino rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbCasino
{
    private readonly Dictionary<int, Casino> _dataMap;
    private readonly List<Casino> _dataList;
    
    public TbCasino(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Casino>();
        _dataList = new List<Casino>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Casino.DeserializeCasino(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Casino> DataMap => _dataMap;
    public List<Casino> DataList => _dataList;

    /// <summary>
    /// With rows for IDs 4 and 9, GetOrDefault(5) returns null instead of throwing.
    /// </summary>
    public Casino GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Casino Get(int key) => _dataMap[key];
    public Casino this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            // Rows are resolved one at a time in list order; if one row's Resolve throws, the rows
            // after it are left unresolved.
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
