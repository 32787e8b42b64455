/*
 * Indexes DiggingDisplayInit rows, parsed from JSON, by their integer Height, keeping a parallel
 * list in file order for full-table passes such as Resolve and TranslateText.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDiggingDisplayInit
{
    private readonly Dictionary<int, DiggingDisplayInit> _dataMap;
    private readonly List<DiggingDisplayInit> _dataList;
    
    public TbDiggingDisplayInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingDisplayInit>();
        _dataList = new List<DiggingDisplayInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DiggingDisplayInit _v = DiggingDisplayInit.DeserializeDiggingDisplayInit(_row);
            _dataList.Add(_v);
            // Height serves as the key, so no two rows may share a height; a repeat makes Add
            // throw and stops loading.
            _dataMap.Add(_v.Height, _v);
        }
    }

    public Dictionary<int, DiggingDisplayInit> DataMap => _dataMap;
    public List<DiggingDisplayInit> DataList => _dataList;

    public DiggingDisplayInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an unknown height; GetOrDefault returns null instead.
    /// </summary>
    public DiggingDisplayInit Get(int key) => _dataMap[key];
    public DiggingDisplayInit this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        // Iterates the list rather than the map so rows are handled in JSON order.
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
