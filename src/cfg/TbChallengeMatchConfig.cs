/*
 * Loads ChallengeMatchConfig rows from a JSON node, one per child, and keeps each row both in an
 * input-ordered list and in a dictionary keyed by ID. The lookup members read only the dictionary.
 * Resolve and TranslateText visit every row through the list, passing along the table map or the
 * translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ChallengeMatchConfig rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbChallengeMatchConfig
{
    private readonly Dictionary<int, ChallengeMatchConfig> _dataMap;
    private readonly List<ChallengeMatchConfig> _dataList;
    
    public TbChallengeMatchConfig(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ChallengeMatchConfig>();
        _dataList = new List<ChallengeMatchConfig>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ChallengeMatchConfig.DeserializeChallengeMatchConfig(_row);
            _dataList.Add(_v);
            // A second row with an ID already present makes Add throw ArgumentException, so
            // construction fails rather than keeping either row.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ChallengeMatchConfig> DataMap => _dataMap;
    public List<ChallengeMatchConfig> DataList => _dataList;

    public ChallengeMatchConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ChallengeMatchConfig Get(int key) => _dataMap[key];
    public ChallengeMatchConfig this[int key] => _dataMap[key];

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
