/*
 * Deserializes every child of a JSON node into a FishingEvent row and keeps the rows in input
 * order and in a dictionary keyed by ID; both hold the same instances. Callers look rows up by ID,
 * while Resolve hands each row the shared tables dictionary and TranslateText hands each row the
 * translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishingEvent rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishingEvent
{
    private readonly Dictionary<int, FishingEvent> _dataMap;
    private readonly List<FishingEvent> _dataList;
    
    public TbFishingEvent(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishingEvent>();
        _dataList = new List<FishingEvent>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishingEvent.DeserializeFishingEvent(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishingEvent> DataMap => _dataMap;
    public List<FishingEvent> DataList => _dataList;

    /// <summary>
    /// Use this when the ID may be absent; it returns null rather than throwing.
    /// </summary>
    public FishingEvent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishingEvent Get(int key) => _dataMap[key];
    public FishingEvent this[int key] => _dataMap[key];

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
