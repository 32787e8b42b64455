/*
 * Builds a HeistInit table from the children of a JSON node, deserializing each child and keeping
 * it both in input order and in a dictionary keyed by ID. Resolve passes the shared tables
 * dictionary to every row and TranslateText passes the translator, each in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the HeistInit rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbHeistInit
{
    private readonly Dictionary<int, HeistInit> _dataMap;
    private readonly List<HeistInit> _dataList;
    
    public TbHeistInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, HeistInit>();
        _dataList = new List<HeistInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = HeistInit.DeserializeHeistInit(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, HeistInit> DataMap => _dataMap;
    public List<HeistInit> DataList => _dataList;

    /// <summary>
    /// An empty input gives empty collections, so every call here returns null.
    /// </summary>
    public HeistInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public HeistInit Get(int key) => _dataMap[key];
    public HeistInit this[int key] => _dataMap[key];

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
