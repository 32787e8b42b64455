/*
 * Turns each child of a JSON node into an Invite row, appends it to a list and indexes it by ID.
 * The list preserves input order for Resolve and TranslateText, which forward the tables
 * dictionary or the translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Invite rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbInvite
{
    private readonly Dictionary<int, Invite> _dataMap;
    private readonly List<Invite> _dataList;
    
    public TbInvite(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Invite>();
        _dataList = new List<Invite>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Invite.DeserializeInvite(_row);
            _dataList.Add(_v);
            // A second row with the same ID makes Add throw ArgumentException, ending
            // construction, so IDs are unique in every built table.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Invite> DataMap => _dataMap;
    public List<Invite> DataList => _dataList;

    public Invite GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Invite Get(int key) => _dataMap[key];
    public Invite this[int key] => _dataMap[key];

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
