/*
 * Builds a list and an ID-keyed dictionary over the same ABTestInit rows, taken in the JSON
 * array's order. Resolve and TranslateText forward to every row in that order.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbABTestInit
{
    private readonly Dictionary<int, ABTestInit> _dataMap;
    private readonly List<ABTestInit> _dataList;
    
    public TbABTestInit(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, ABTestInit>();
        _dataList = new List<ABTestInit>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            ABTestInit _v = ABTestInit.DeserializeABTestInit(_row);
            _dataList.Add(_v);
            // A second row with an existing ID makes Dictionary.Add throw, after that row has
            // already entered _dataList.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Both properties expose the live collections rather than copies.
    /// </summary>
    public Dictionary<int, ABTestInit> DataMap => _dataMap;
    public List<ABTestInit> DataList => _dataList;

    /// <summary>
    /// Returns null when the ID is absent; Get and this[key] throw KeyNotFoundException instead.
    /// </summary>
    public ABTestInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ABTestInit Get(int key) => _dataMap[key];
    public ABTestInit this[int key] => _dataMap[key];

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
