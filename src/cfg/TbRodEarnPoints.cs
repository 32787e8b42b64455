/*
 * Builds RodEarnPoints rows from a JSON array and keys them by their Type field, so each Type
 * value may appear only once; the same objects also sit in a list in input order. Resolve and
 * TranslateText forward the tables or translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RodEarnPoints rows, both in file order and keyed by Type.
/// </summary>
public sealed class TbRodEarnPoints
{
    private readonly Dictionary<int, RodEarnPoints> _dataMap;
    private readonly List<RodEarnPoints> _dataList;
    
    public TbRodEarnPoints(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RodEarnPoints>();
        _dataList = new List<RodEarnPoints>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodEarnPoints.DeserializeRodEarnPoints(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException for a second row with the same Type.
            _dataMap.Add(_v.Type, _v);
        }
    }

    public Dictionary<int, RodEarnPoints> DataMap => _dataMap;
    public List<RodEarnPoints> DataList => _dataList;

    public RodEarnPoints GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodEarnPoints Get(int key) => _dataMap[key];
    public RodEarnPoints this[int key] => _dataMap[key];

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
