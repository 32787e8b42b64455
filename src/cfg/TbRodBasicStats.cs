/*
 * Loads RodBasicStats rows from a JSON array; each is created once and kept both in a list, which
 * follows input order, and in a dictionary keyed by ID. Resolve and TranslateText give every row
 * the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RodBasicStats rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRodBasicStats
{
    private readonly Dictionary<int, RodBasicStats> _dataMap;
    private readonly List<RodBasicStats> _dataList;
    
    public TbRodBasicStats(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RodBasicStats>();
        _dataList = new List<RodBasicStats>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodBasicStats.DeserializeRodBasicStats(_row);
            _dataList.Add(_v);
            // Add, not the indexer setter, so a duplicate ID throws ArgumentException rather than
            // letting the later row replace the earlier one in the map.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RodBasicStats> DataMap => _dataMap;
    public List<RodBasicStats> DataList => _dataList;

    public RodBasicStats GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodBasicStats Get(int key) => _dataMap[key];
    public RodBasicStats this[int key] => _dataMap[key];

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
