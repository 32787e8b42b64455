/*
 * Loads RankRobot rows from a JSON array into a list, in input order, and into a dictionary keyed
 * by ID that refers to the same objects. Resolve and TranslateText walk the list and give each row
 * the tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RankRobot rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRankRobot
{
    private readonly Dictionary<int, RankRobot> _dataMap;
    private readonly List<RankRobot> _dataList;
    
    public TbRankRobot(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RankRobot>();
        _dataList = new List<RankRobot>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RankRobot.DeserializeRankRobot(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so input with duplicate IDs stops the
            // constructor with ArgumentException.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RankRobot> DataMap => _dataMap;
    public List<RankRobot> DataList => _dataList;

    public RankRobot GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RankRobot Get(int key) => _dataMap[key];
    public RankRobot this[int key] => _dataMap[key];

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
