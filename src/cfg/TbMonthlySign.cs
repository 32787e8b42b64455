/*
 * Reads MonthlySign rows from a JSON node, one per child, into an ordered list and a dictionary
 * keyed by each row's SignDayAccount value. The key must be unique across rows, and all lookup
 * members take that value as their key. Resolve and TranslateText forward to each row in input
 * order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the MonthlySign rows, both in file order and keyed by SignDayAccount.
/// </summary>
public sealed class TbMonthlySign
{
    private readonly Dictionary<int, MonthlySign> _dataMap;
    private readonly List<MonthlySign> _dataList;
    
    public TbMonthlySign(JSONNode _json)
    {
        _dataMap = new Dictionary<int, MonthlySign>();
        _dataList = new List<MonthlySign>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = MonthlySign.DeserializeMonthlySign(_row);
            _dataList.Add(_v);
            // For SignDayAccount values 1, 2, 2 the third Add throws ArgumentException.
            _dataMap.Add(_v.SignDayAccount, _v);
        }
    }

    public Dictionary<int, MonthlySign> DataMap => _dataMap;
    public List<MonthlySign> DataList => _dataList;

    /// <summary>
    /// Returns null for a value no row has.
    /// </summary>
    public MonthlySign GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public MonthlySign Get(int key) => _dataMap[key];
    public MonthlySign this[int key] => _dataMap[key];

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
