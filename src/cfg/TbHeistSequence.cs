/*
 * Creates the HeistSequence table from a JSON array: each child is deserialized, kept in a list in
 * input order and added to a dictionary under its ID. Lookups use the dictionary, and Resolve and
 * TranslateText forward to every row through the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the HeistSequence rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbHeistSequence
{
    private readonly Dictionary<int, HeistSequence> _dataMap;
    private readonly List<HeistSequence> _dataList;
    
    public TbHeistSequence(JSONNode _json)
    {
        _dataMap = new Dictionary<int, HeistSequence>();
        _dataList = new List<HeistSequence>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = HeistSequence.DeserializeHeistSequence(_row);
            _dataList.Add(_v);
            // Add, unlike the dictionary's indexer setter, throws ArgumentException on a repeated
            // ID instead of overwriting the earlier row.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, HeistSequence> DataMap => _dataMap;
    public List<HeistSequence> DataList => _dataList;

    public HeistSequence GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public HeistSequence Get(int key) => _dataMap[key];
    public HeistSequence this[int key] => _dataMap[key];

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
