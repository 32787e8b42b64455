/*
 * Reads ConstructionStep rows from a JSON array, keeping source order in a list and ID lookup in a
 * map over the same instances. Resolve and TranslateText only loop over the list, handing the
 * tables dictionary or translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionStep rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionStep
{
    private readonly Dictionary<int, ConstructionStep> _dataMap;
    private readonly List<ConstructionStep> _dataList;
    
    public TbConstructionStep(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionStep>();
        _dataList = new List<ConstructionStep>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionStep.DeserializeConstructionStep(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ConstructionStep> DataMap => _dataMap;
    public List<ConstructionStep> DataList => _dataList;

    /// <summary>
    /// Use this when a missing ID is expected: it returns null, whereas Get(5) on a table without
    /// ID 5 throws KeyNotFoundException.
    /// </summary>
    public ConstructionStep GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionStep Get(int key) => _dataMap[key];
    public ConstructionStep this[int key] => _dataMap[key];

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
