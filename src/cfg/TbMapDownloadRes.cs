/*
 * Loads MapDownloadRes rows from the children of a JSON node and indexes each by its MapID
 * property rather than an ID property, so at most one row per MapID can exist. Lookups take a
 * MapID; Resolve and TranslateText walk the list in input order and forward to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the MapDownloadRes rows, both in file order and keyed by MapID.
/// </summary>
public sealed class TbMapDownloadRes
{
    private readonly Dictionary<int, MapDownloadRes> _dataMap;
    private readonly List<MapDownloadRes> _dataList;
    
    public TbMapDownloadRes(JSONNode _json)
    {
        _dataMap = new Dictionary<int, MapDownloadRes>();
        _dataList = new List<MapDownloadRes>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = MapDownloadRes.DeserializeMapDownloadRes(_row);
            _dataList.Add(_v);
            // A repeated MapID throws ArgumentException here.
            _dataMap.Add(_v.MapID, _v);
        }
    }

    public Dictionary<int, MapDownloadRes> DataMap => _dataMap;
    public List<MapDownloadRes> DataList => _dataList;

    /// <summary>
    /// Returns null for a MapID with no row.
    /// </summary>
    public MapDownloadRes GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public MapDownloadRes Get(int key) => _dataMap[key];
    public MapDownloadRes this[int key] => _dataMap[key];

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
