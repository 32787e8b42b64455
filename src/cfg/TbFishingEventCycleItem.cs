/*
 * Creates the FishingEventCycleItem table from a JSON array node: each child row is deserialized,
 * appended to the list and registered in the dictionary by ID, so the two collections always have
 * the same count after a successful constructor. Resolve and TranslateText do no work of their own
 * beyond visiting each row in list order and forwarding the argument.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishingEventCycleItem rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishingEventCycleItem
{
    private readonly Dictionary<int, FishingEventCycleItem> _dataMap;
    private readonly List<FishingEventCycleItem> _dataList;
    
    public TbFishingEventCycleItem(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishingEventCycleItem>();
        _dataList = new List<FishingEventCycleItem>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishingEventCycleItem.DeserializeFishingEventCycleItem(_row);
            _dataList.Add(_v);
            // A repeated ID throws ArgumentException here.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishingEventCycleItem> DataMap => _dataMap;
    public List<FishingEventCycleItem> DataList => _dataList;

    public FishingEventCycleItem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishingEventCycleItem Get(int key) => _dataMap[key];
    public FishingEventCycleItem this[int key] => _dataMap[key];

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
