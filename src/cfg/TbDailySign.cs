/*
 * Holds the DailySign configuration rows read from a JSON array, keyed by SignDay. The constructor
 * fills both collections, and callers then look rows up or run Resolve and TranslateText across
 * all of them.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDailySign
{
    private readonly Dictionary<int, DailySign> _dataMap;
    private readonly List<DailySign> _dataList;
    
    public TbDailySign(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DailySign>();
        _dataList = new List<DailySign>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DailySign _v = DailySign.DeserializeDailySign(_row);
            _dataList.Add(_v);
            // Each SignDay must be unique: Dictionary.Add throws on a second row with the same
            // day.
            _dataMap.Add(_v.SignDay, _v);
        }
    }

    public Dictionary<int, DailySign> DataMap => _dataMap;
    public List<DailySign> DataList => _dataList;

    public DailySign GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DailySign Get(int key) => _dataMap[key];
    public DailySign this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Each row receives the same translator delegate.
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
