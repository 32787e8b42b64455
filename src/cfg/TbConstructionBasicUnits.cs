/*
 * Builds a ConstructionBasicUnits table from JSON by deserializing every child node in turn,
 * appending it to a list and indexing the same instance by ID. Lookups read only the map, while
 * Resolve and TranslateText walk the list, so both views must stay in step.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionBasicUnits rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionBasicUnits
{
    private readonly Dictionary<int, ConstructionBasicUnits> _dataMap;
    private readonly List<ConstructionBasicUnits> _dataList;
    
    public TbConstructionBasicUnits(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionBasicUnits>();
        _dataList = new List<ConstructionBasicUnits>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionBasicUnits.DeserializeConstructionBasicUnits(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ConstructionBasicUnits> DataMap => _dataMap;
    public List<ConstructionBasicUnits> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent ID, where Get and the indexer throw KeyNotFoundException; for
    /// example, GetOrDefault(99) on a table without ID 99 yields null.
    /// </summary>
    public ConstructionBasicUnits GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionBasicUnits Get(int key) => _dataMap[key];
    public ConstructionBasicUnits this[int key] => _dataMap[key];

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
