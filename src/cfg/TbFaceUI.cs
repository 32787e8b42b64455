/*
 * Loads FaceUI rows from a JSON array into a source-order list and an ID-keyed map that share the
 * same instances. Lookups use the map, and Resolve and TranslateText fan out to every row in list
 * order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FaceUI rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFaceUI
{
    private readonly Dictionary<int, FaceUI> _dataMap;
    private readonly List<FaceUI> _dataList;
    
    public TbFaceUI(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FaceUI>();
        _dataList = new List<FaceUI>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FaceUI.DeserializeFaceUI(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so every row's ID must be distinct.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FaceUI> DataMap => _dataMap;
    public List<FaceUI> DataList => _dataList;

    public FaceUI GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an unknown ID, as does the indexer.
    /// </summary>
    public FaceUI Get(int key) => _dataMap[key];
    public FaceUI this[int key] => _dataMap[key];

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
