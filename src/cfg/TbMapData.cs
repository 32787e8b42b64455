/*
 * Turns a JSON array into MapData rows, appending each to a list and indexing it by ID in a
 * dictionary holding the same instances. Resolve gives every row the shared tables dictionary and
 * TranslateText gives every row the translator, both in input order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the MapData rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbMapData
{
    private readonly Dictionary<int, MapData> _dataMap;
    private readonly List<MapData> _dataList;
    
    public TbMapData(JSONNode _json)
    {
        _dataMap = new Dictionary<int, MapData>();
        _dataList = new List<MapData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = MapData.DeserializeMapData(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, MapData> DataMap => _dataMap;
    public List<MapData> DataList => _dataList;

    public MapData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// An unknown ID throws KeyNotFoundException; use GetOrDefault to get null instead when the ID
    /// may be absent.
    /// </summary>
    public MapData Get(int key) => _dataMap[key];
    public MapData this[int key] => _dataMap[key];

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
