/*
 * Builds the ConstructionUnits table by deserializing each JSON child in order, listing it and
 * mapping it by ID. Every public operation reads one of those two collections, and the per-row
 * Resolve and TranslateText calls are made in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionUnits rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionUnits
{
    private readonly Dictionary<int, ConstructionUnits> _dataMap;
    private readonly List<ConstructionUnits> _dataList;
    
    public TbConstructionUnits(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionUnits>();
        _dataList = new List<ConstructionUnits>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionUnits.DeserializeConstructionUnits(_row);
            _dataList.Add(_v);
            // A repeated ID makes Dictionary.Add throw. An empty JSON array yields a valid table
            // with no rows, where Get throws and GetOrDefault returns null.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ConstructionUnits> DataMap => _dataMap;
    public List<ConstructionUnits> DataList => _dataList;

    public ConstructionUnits GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionUnits Get(int key) => _dataMap[key];
    public ConstructionUnits this[int key] => _dataMap[key];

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
