/*
 * Builds a BattlePassMain for each child of a JSON node, appending it to a list and adding it to a
 * dictionary under its Id. The two collections hold the same instances, so changes made during
 * Resolve or TranslateText show up through either DataMap or DataList.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BattlePassMain rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbBattlePassMain
{
    private readonly Dictionary<int, BattlePassMain> _dataMap;
    private readonly List<BattlePassMain> _dataList;
    
    public TbBattlePassMain(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BattlePassMain>();
        _dataList = new List<BattlePassMain>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BattlePassMain.DeserializeBattlePassMain(_row);
            _dataList.Add(_v);
            // Using Add rather than the indexer setter makes a duplicated Id throw
            // ArgumentException and stop construction, instead of overwriting the earlier row.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, BattlePassMain> DataMap => _dataMap;
    public List<BattlePassMain> DataList => _dataList;

    public BattlePassMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BattlePassMain Get(int key) => _dataMap[key];
    public BattlePassMain this[int key] => _dataMap[key];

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
