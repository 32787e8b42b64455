/*
 * Turns every child of a JSON array into a PokerMagnification, keeping the rows in input order in
 * a list and indexing the same objects by Token in a dictionary. After building, Resolve and
 * TranslateText visit the rows in list order, forwarding the tables or translator to each one.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerMagnification rows, both in file order and keyed by Token.
/// </summary>
public sealed class TbPokerMagnification
{
    private readonly Dictionary<int, PokerMagnification> _dataMap;
    private readonly List<PokerMagnification> _dataList;
    
    public TbPokerMagnification(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerMagnification>();
        _dataList = new List<PokerMagnification>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerMagnification.DeserializePokerMagnification(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Token, _v);
        }
    }

    public Dictionary<int, PokerMagnification> DataMap => _dataMap;
    public List<PokerMagnification> DataList => _dataList;

    /// <summary>
    /// Returns null when the Token is absent, whereas Get and the indexer throw
    /// KeyNotFoundException for the same key.
    /// </summary>
    public PokerMagnification GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerMagnification Get(int key) => _dataMap[key];
    public PokerMagnification this[int key] => _dataMap[key];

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
