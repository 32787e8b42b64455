/*
 * Deserializes each child of a JSON array into a Robot and stores it in an input-ordered list and
 * in a dictionary keyed by ID. Resolve and TranslateText pass the shared tables or the translator
 * to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Robot rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRobot
{
    private readonly Dictionary<int, Robot> _dataMap;
    private readonly List<Robot> _dataList;
    
    public TbRobot(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Robot>();
        _dataList = new List<Robot>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Robot.DeserializeRobot(_row);
            _dataList.Add(_v);
            // A repeated ID makes Add throw ArgumentException, so construction fails for such
            // input.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Robot> DataMap => _dataMap;
    public List<Robot> DataList => _dataList;

    public Robot GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Robot Get(int key) => _dataMap[key];
    public Robot this[int key] => _dataMap[key];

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
