/*
 * Turns each child of the given JSON node into a FishHPEvent and stores it in a list and in an
 * ID-keyed dictionary that point to the same objects. After construction the table only reads and
 * forwards: lookups go to the dictionary, and Resolve passes the shared tables dictionary to every
 * row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishHPEvent rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishHPEvent
{
    private readonly Dictionary<int, FishHPEvent> _dataMap;
    private readonly List<FishHPEvent> _dataList;
    
    public TbFishHPEvent(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishHPEvent>();
        _dataList = new List<FishHPEvent>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishHPEvent.DeserializeFishHPEvent(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishHPEvent> DataMap => _dataMap;
    /// <summary>
    /// Returns the live list, not a copy, so edits by callers change the table.
    /// </summary>
    public List<FishHPEvent> DataList => _dataList;

    public FishHPEvent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishHPEvent Get(int key) => _dataMap[key];
    public FishHPEvent this[int key] => _dataMap[key];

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
