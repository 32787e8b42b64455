/*
 * Deserializes each child of a JSON array into a PokerSpecialCard and records it in a list, which
 * keeps input order, and in a dictionary keyed by ID. Resolve and TranslateText walk that list,
 * passing each row the shared tables or translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerSpecialCard rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPokerSpecialCard
{
    private readonly Dictionary<int, PokerSpecialCard> _dataMap;
    private readonly List<PokerSpecialCard> _dataList;
    
    public TbPokerSpecialCard(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerSpecialCard>();
        _dataList = new List<PokerSpecialCard>();
        
        foreach(JSONNode _row in _json.Children)
        {
            // Each row is created once here and the same reference goes into both collections, so
            // a change to a row is seen through DataList and DataMap alike.
            var _v = PokerSpecialCard.DeserializePokerSpecialCard(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PokerSpecialCard> DataMap => _dataMap;
    public List<PokerSpecialCard> DataList => _dataList;

    public PokerSpecialCard GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerSpecialCard Get(int key) => _dataMap[key];
    public PokerSpecialCard this[int key] => _dataMap[key];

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
