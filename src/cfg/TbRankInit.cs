/*
 * Holds RankInit rows built from a JSON array; each child is deserialized once and kept both in a
 * list in input order and in a dictionary keyed by ID. Resolve and TranslateText forward the
 * tables or translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RankInit rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRankInit
{
    private readonly Dictionary<int, RankInit> _dataMap;
    private readonly List<RankInit> _dataList;
    
    public TbRankInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RankInit>();
        _dataList = new List<RankInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RankInit.DeserializeRankInit(_row);
            _dataList.Add(_v);
            // A second row with the same ID makes Add throw ArgumentException and the table is not
            // built.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RankInit> DataMap => _dataMap;
    public List<RankInit> DataList => _dataList;

    public RankInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RankInit Get(int key) => _dataMap[key];
    public RankInit this[int key] => _dataMap[key];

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
