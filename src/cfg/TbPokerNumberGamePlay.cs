/*
 * Loads PokerNumberGamePlay rows from a JSON array: each child is deserialized once, appended to a
 * list that keeps input order, and added to a dictionary under its ID. Resolve and TranslateText
 * then forward the shared tables or translator to every row, in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerNumberGamePlay rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPokerNumberGamePlay
{
    private readonly Dictionary<int, PokerNumberGamePlay> _dataMap;
    private readonly List<PokerNumberGamePlay> _dataList;
    
    public TbPokerNumberGamePlay(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerNumberGamePlay>();
        _dataList = new List<PokerNumberGamePlay>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerNumberGamePlay.DeserializePokerNumberGamePlay(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Both properties hand out the live collections, not copies, so a change made through one is
    /// not mirrored in the other.
    /// </summary>
    public Dictionary<int, PokerNumberGamePlay> DataMap => _dataMap;
    public List<PokerNumberGamePlay> DataList => _dataList;

    public PokerNumberGamePlay GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerNumberGamePlay Get(int key) => _dataMap[key];
    public PokerNumberGamePlay this[int key] => _dataMap[key];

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
