/*
 * Turns every child of a JSON array into a RodAccessoriesData, appending it to a list in input
 * order and mapping the same object by ID in a dictionary. Resolve and TranslateText visit the
 * rows in list order, forwarding the tables or translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RodAccessoriesData rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRodAccessoriesData
{
    private readonly Dictionary<int, RodAccessoriesData> _dataMap;
    private readonly List<RodAccessoriesData> _dataList;
    
    public TbRodAccessoriesData(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RodAccessoriesData>();
        _dataList = new List<RodAccessoriesData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodAccessoriesData.DeserializeRodAccessoriesData(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RodAccessoriesData> DataMap => _dataMap;
    public List<RodAccessoriesData> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown ID; Get and the indexer use the dictionary lookup that throws
    /// KeyNotFoundException.
    /// </summary>
    public RodAccessoriesData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodAccessoriesData Get(int key) => _dataMap[key];
    public RodAccessoriesData this[int key] => _dataMap[key];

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
