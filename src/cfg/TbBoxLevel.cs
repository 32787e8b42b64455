/*
 * Turns each child of a JSON node into a BoxLevel, keeping the rows in input order and indexing
 * them by their Level value. Because Level is the dictionary key, each level may appear only once,
 * and lookups by level go through Get, GetOrDefault or the indexer.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BoxLevel rows, both in file order and keyed by Level.
/// </summary>
public sealed class TbBoxLevel
{
    private readonly Dictionary<int, BoxLevel> _dataMap;
    private readonly List<BoxLevel> _dataList;
    
    public TbBoxLevel(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BoxLevel>();
        _dataList = new List<BoxLevel>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BoxLevel.DeserializeBoxLevel(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Level, _v);
        }
    }

    /// <summary>
    /// DataMap and DataList hand out the live collections, so entries a caller adds or removes
    /// change what the lookups return.
    /// </summary>
    public Dictionary<int, BoxLevel> DataMap => _dataMap;
    public List<BoxLevel> DataList => _dataList;

    public BoxLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BoxLevel Get(int key) => _dataMap[key];
    public BoxLevel this[int key] => _dataMap[key];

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
