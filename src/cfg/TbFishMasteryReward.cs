/*
 * Builds a lookup of FishMasteryReward rows from the JSON root's children, storing each row both
 * in an ordered list and in a dictionary keyed by the row's Count; the batch Resolve and
 * TranslateText calls walk the list.
 */
namespace cfg
{
public sealed class TbFishMasteryReward
{
    private readonly System.Collections.Generic.Dictionary<int, FishMasteryReward> _dataMap;
    private readonly System.Collections.Generic.List<FishMasteryReward> _dataList;
    
    public TbFishMasteryReward(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FishMasteryReward>();
        _dataList = new System.Collections.Generic.List<FishMasteryReward>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FishMasteryReward _v = FishMasteryReward.DeserializeFishMasteryReward(_row);
            _dataList.Add(_v);
            // The key is the row's own Count value, not its position: GetOrDefault(3) returns the
            // row whose Count is 3 (or null if none), never the third row, and a repeated Count
            // makes Add throw.
            _dataMap.Add(_v.Count, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, FishMasteryReward> DataMap => _dataMap;
    public System.Collections.Generic.List<FishMasteryReward> DataList => _dataList;

    public FishMasteryReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishMasteryReward Get(int key) => _dataMap[key];
    public FishMasteryReward this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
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
