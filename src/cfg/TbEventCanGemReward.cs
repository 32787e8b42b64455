/*
 * Reads EventCanGemReward rows from JSON and indexes them by TaskID. The same objects sit in an
 * ordered list that Resolve and TranslateText use to visit every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventCanGemReward
{
    private readonly Dictionary<int, EventCanGemReward> _dataMap;
    private readonly List<EventCanGemReward> _dataList;
    
    public TbEventCanGemReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventCanGemReward>();
        _dataList = new List<EventCanGemReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventCanGemReward _v = EventCanGemReward.DeserializeEventCanGemReward(_row);
            _dataList.Add(_v);
            // TaskID has to be unique; a duplicate throws ArgumentException from Add and ends
            // construction.
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, EventCanGemReward> DataMap => _dataMap;
    public List<EventCanGemReward> DataList => _dataList;

    /// <summary>
    /// Use this when a TaskID may be absent: it returns null, while Get throws.
    /// </summary>
    public EventCanGemReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventCanGemReward Get(int key) => _dataMap[key];
    public EventCanGemReward this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        // Visits rows in JSON order.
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
