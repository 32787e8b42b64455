/*
 * Reads ClubEmoji rows from the children of a JSON node into a list and an ID-keyed dictionary
 * that share each instance. Lookups come from the dictionary, and the two post-load passes,
 * Resolve and TranslateText, go over the list in input order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ClubEmoji rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbClubEmoji
{
    private readonly Dictionary<int, ClubEmoji> _dataMap;
    private readonly List<ClubEmoji> _dataList;
    
    public TbClubEmoji(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ClubEmoji>();
        _dataList = new List<ClubEmoji>();
        
        // An empty node leaves both collections empty, and every lookup then misses.
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ClubEmoji.DeserializeClubEmoji(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ClubEmoji> DataMap => _dataMap;
    public List<ClubEmoji> DataList => _dataList;

    /// <summary>
    /// A missing ID returns null here, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public ClubEmoji GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ClubEmoji Get(int key) => _dataMap[key];
    public ClubEmoji this[int key] => _dataMap[key];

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
