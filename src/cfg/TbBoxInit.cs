/*
 * Reads BoxInit rows from a JSON node into an input-ordered list and a dictionary keyed by BoxID
 * that refers to the same objects. Resolve and TranslateText run over the list, and each row
 * receives the table map or the translator in turn.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BoxInit rows, both in file order and keyed by BoxID.
/// </summary>
public sealed class TbBoxInit
{
    private readonly Dictionary<int, BoxInit> _dataMap;
    private readonly List<BoxInit> _dataList;
    
    public TbBoxInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BoxInit>();
        _dataList = new List<BoxInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BoxInit.DeserializeBoxInit(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.BoxID, _v);
        }
    }

    public Dictionary<int, BoxInit> DataMap => _dataMap;
    public List<BoxInit> DataList => _dataList;

    public BoxInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BoxInit Get(int key) => _dataMap[key];
    public BoxInit this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// The translator takes two strings and returns one; this method only passes it to each row, so
    /// BoxInit decides which arguments it is called with.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
