/*
 * Holds every ABTestMapData row both as a list in JSON order and as a dictionary keyed by ID, with
 * both pointing to the same objects. Resolve and TranslateText call each row's method in list
 * order.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbABTestMapData
{
    private readonly Dictionary<int, ABTestMapData> _dataMap;
    private readonly List<ABTestMapData> _dataList;
    
    public TbABTestMapData(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, ABTestMapData>();
        _dataList = new List<ABTestMapData>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            ABTestMapData _v = ABTestMapData.DeserializeABTestMapData(_row);
            _dataList.Add(_v);
            // A repeated ID makes Add throw ArgumentException and aborts the load. The duplicate
            // row is already in _dataList at that point.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// These return the underlying collections themselves, so edits through them change the table.
    /// </summary>
    public Dictionary<int, ABTestMapData> DataMap => _dataMap;
    public List<ABTestMapData> DataList => _dataList;

    /// <summary>
    /// Yields null for an unknown ID, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public ABTestMapData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ABTestMapData Get(int key) => _dataMap[key];
    public ABTestMapData this[int key] => _dataMap[key];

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
