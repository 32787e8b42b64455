/*
 * Builds Construction rows from each child of the given JSON node, keeping every row in an
 * input-ordered list and in an ID-keyed dictionary. The dictionary answers lookups, and the list
 * drives the Resolve and TranslateText passes that forward the table map or translator to each
 * row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Construction rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstruction
{
    private readonly Dictionary<int, Construction> _dataMap;
    private readonly List<Construction> _dataList;
    
    public TbConstruction(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Construction>();
        _dataList = new List<Construction>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Construction.DeserializeConstruction(_row);
            _dataList.Add(_v);
            // A duplicate ID makes Add throw and aborts construction, so a built table has exactly
            // one row per ID.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Construction> DataMap => _dataMap;
    public List<Construction> DataList => _dataList;

    public Construction GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Construction Get(int key) => _dataMap[key];
    public Construction this[int key] => _dataMap[key];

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
