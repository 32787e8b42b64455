/*
 * Reads RodData rows from a JSON array into a list in input order and a dictionary keyed by ID
 * that holds the same objects. Resolve and TranslateText walk the list, passing each row the
 * tables or translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RodData rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRodData
{
    private readonly Dictionary<int, RodData> _dataMap;
    private readonly List<RodData> _dataList;
    
    public TbRodData(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RodData>();
        _dataList = new List<RodData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodData.DeserializeRodData(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RodData> DataMap => _dataMap;
    public List<RodData> DataList => _dataList;

    public RodData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodData Get(int key) => _dataMap[key];
    /// <summary>
    /// Throws KeyNotFoundException for an ID with no row, the same as Get; GetOrDefault returns
    /// null.
    /// </summary>
    public RodData this[int key] => _dataMap[key];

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
