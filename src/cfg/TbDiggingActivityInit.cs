/*
 * Deserializes each child of the given JSON node into a DiggingActivityInit and stores it twice,
 * once in a list in source order and once in a map by ID, so rows can be iterated or fetched
 * directly.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDiggingActivityInit
{
    private readonly Dictionary<int, DiggingActivityInit> _dataMap;
    private readonly List<DiggingActivityInit> _dataList;
    
    public TbDiggingActivityInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingActivityInit>();
        _dataList = new List<DiggingActivityInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DiggingActivityInit _v = DiggingActivityInit.DeserializeDiggingActivityInit(_row);
            _dataList.Add(_v);
            // Duplicate IDs throw ArgumentException from Dictionary.Add, so the table is never
            // built with an overwritten row.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, DiggingActivityInit> DataMap => _dataMap;
    /// <summary>
    /// Returns the internal list itself, so changes made through it are seen by Resolve and
    /// TranslateText.
    /// </summary>
    public List<DiggingActivityInit> DataList => _dataList;

    public DiggingActivityInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DiggingActivityInit Get(int key) => _dataMap[key];
    public DiggingActivityInit this[int key] => _dataMap[key];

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
