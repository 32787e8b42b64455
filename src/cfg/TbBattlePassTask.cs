/*
 * Loads BattlePassTask rows from a JSON node, one per child, indexing each by TaskID while also
 * keeping the list in input order. Callers look rows up through the dictionary-backed members.
 * After loading, Resolve runs with the table map and TranslateText with a translator, and each is
 * forwarded to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BattlePassTask rows, both in file order and keyed by TaskID.
/// </summary>
public sealed class TbBattlePassTask
{
    private readonly Dictionary<int, BattlePassTask> _dataMap;
    private readonly List<BattlePassTask> _dataList;
    
    public TbBattlePassTask(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BattlePassTask>();
        _dataList = new List<BattlePassTask>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BattlePassTask.DeserializeBattlePassTask(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, BattlePassTask> DataMap => _dataMap;
    public List<BattlePassTask> DataList => _dataList;

    public BattlePassTask GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BattlePassTask Get(int key) => _dataMap[key];
    public BattlePassTask this[int key] => _dataMap[key];

    /// <summary>
    /// This method only forwards the table map and reads nothing from it itself; what a row does
    /// with it is decided in BattlePassTask.Resolve.
    /// </summary>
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
