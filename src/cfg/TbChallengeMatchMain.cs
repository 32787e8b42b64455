/*
 * Creates a ChallengeMatchMain for each child of the given JSON node and records it in a list and
 * in an ID-keyed dictionary, both pointing to the same object. Resolve and TranslateText are
 * post-load passes over the list that delegate to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ChallengeMatchMain rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbChallengeMatchMain
{
    private readonly Dictionary<int, ChallengeMatchMain> _dataMap;
    private readonly List<ChallengeMatchMain> _dataList;
    
    public TbChallengeMatchMain(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ChallengeMatchMain>();
        _dataList = new List<ChallengeMatchMain>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ChallengeMatchMain.DeserializeChallengeMatchMain(_row);
            _dataList.Add(_v);
            // Construction stops with an exception at the first duplicate ID.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ChallengeMatchMain> DataMap => _dataMap;
    public List<ChallengeMatchMain> DataList => _dataList;

    /// <summary>
    /// With rows for IDs 1 and 2, GetOrDefault(3) gives null, whereas Get(3) and this[3] throw
    /// KeyNotFoundException.
    /// </summary>
    public ChallengeMatchMain GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ChallengeMatchMain Get(int key) => _dataMap[key];
    public ChallengeMatchMain this[int key] => _dataMap[key];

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
