/*
 * Reads BattlePassLevel rows from a JSON node's children and keeps them in input order in a list
 * and by Id in a dictionary that points at the same objects. Both post-load passes, Resolve and
 * TranslateText, iterate the list, so rows are visited in input order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BattlePassLevel rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbBattlePassLevel
{
    private readonly Dictionary<int, BattlePassLevel> _dataMap;
    private readonly List<BattlePassLevel> _dataList;
    
    public TbBattlePassLevel(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BattlePassLevel>();
        _dataList = new List<BattlePassLevel>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BattlePassLevel.DeserializeBattlePassLevel(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, BattlePassLevel> DataMap => _dataMap;
    public List<BattlePassLevel> DataList => _dataList;

    public BattlePassLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Get and the indexer share one dictionary access and throw KeyNotFoundException for an
    /// unknown Id; GetOrDefault is the non-throwing form.
    /// </summary>
    public BattlePassLevel Get(int key) => _dataMap[key];
    public BattlePassLevel this[int key] => _dataMap[key];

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
