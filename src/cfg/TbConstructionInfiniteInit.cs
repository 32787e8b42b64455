/*
 * Deserializes ConstructionInfiniteInit rows from JSON and holds them both as a list in source
 * order and as a map keyed by Step. Readers use the map for lookups, and Resolve and TranslateText
 * forward their arguments to each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionInfiniteInit rows, both in file order and keyed by Step.
/// </summary>
public sealed class TbConstructionInfiniteInit
{
    private readonly Dictionary<int, ConstructionInfiniteInit> _dataMap;
    private readonly List<ConstructionInfiniteInit> _dataList;
    
    public TbConstructionInfiniteInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionInfiniteInit>();
        _dataList = new List<ConstructionInfiniteInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionInfiniteInit.DeserializeConstructionInfiniteInit(_row);
            _dataList.Add(_v);
            // Each Step value must be unique, because a repeated Step makes Dictionary.Add throw.
            // Rows whose Steps skip numbers are accepted and simply leave gaps in the lookup.
            _dataMap.Add(_v.Step, _v);
        }
    }

    public Dictionary<int, ConstructionInfiniteInit> DataMap => _dataMap;
    public List<ConstructionInfiniteInit> DataList => _dataList;

    public ConstructionInfiniteInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionInfiniteInit Get(int key) => _dataMap[key];
    public ConstructionInfiniteInit this[int key] => _dataMap[key];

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
