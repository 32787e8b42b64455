/*
 * Reads FishingEventCycleItem2 rows from the JSON root's children into a list and an ID-keyed
 * dictionary built side by side, giving ordered iteration through DataList and keyed access
 * through DataMap, Get, GetOrDefault and the indexer.
 */
namespace cfg
{
public sealed class TbFishingEventCycleItem2
{
    private readonly System.Collections.Generic.Dictionary<int, FishingEventCycleItem2> _dataMap;
    private readonly System.Collections.Generic.List<FishingEventCycleItem2> _dataList;
    
    public TbFishingEventCycleItem2(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FishingEventCycleItem2>();
        _dataList = new System.Collections.Generic.List<FishingEventCycleItem2>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FishingEventCycleItem2 _v = FishingEventCycleItem2.DeserializeFishingEventCycleItem2(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// DataMap and DataList return the live collections rather than copies, so a caller adding or
    /// removing entries changes this table and can leave the two out of step.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, FishingEventCycleItem2> DataMap => _dataMap;
    public System.Collections.Generic.List<FishingEventCycleItem2> DataList => _dataList;

    public FishingEventCycleItem2 GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishingEventCycleItem2 Get(int key) => _dataMap[key];
    public FishingEventCycleItem2 this[int key] => _dataMap[key];

    /// <summary>
    /// Rows are visited in list order, which matches the order of the children in the JSON.
    /// </summary>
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
