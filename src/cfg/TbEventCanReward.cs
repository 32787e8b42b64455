/*
 * Builds an EventCanReward table keyed by RewardID from a JSON array, and forwards table
 * resolution and text translation to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEventCanReward
{
    private readonly Dictionary<int, EventCanReward> _dataMap;
    private readonly List<EventCanReward> _dataList;
    
    public TbEventCanReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EventCanReward>();
        _dataList = new List<EventCanReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EventCanReward _v = EventCanReward.DeserializeEventCanReward(_row);
            _dataList.Add(_v);
            // RewardID is the lookup key; a repeat throws from Add and the constructor does not
            // finish.
            _dataMap.Add(_v.RewardID, _v);
        }
    }

    public Dictionary<int, EventCanReward> DataMap => _dataMap;
    /// <summary>
    /// The list is returned as-is, not copied.
    /// </summary>
    public List<EventCanReward> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown RewardID; Get and the indexer throw.
    /// </summary>
    public EventCanReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventCanReward Get(int key) => _dataMap[key];
    public EventCanReward this[int key] => _dataMap[key];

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
