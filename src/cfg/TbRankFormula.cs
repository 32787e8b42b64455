/*
 * Deserializes each child of a JSON array into a RankFormula, adding it to a list in input order
 * and to a dictionary under its ID. Resolve and TranslateText run over the list, giving every row
 * the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RankFormula rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRankFormula
{
    private readonly Dictionary<int, RankFormula> _dataMap;
    private readonly List<RankFormula> _dataList;
    
    public TbRankFormula(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RankFormula>();
        _dataList = new List<RankFormula>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RankFormula.DeserializeRankFormula(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// These return the table's own collections rather than copies, so callers that edit them
    /// change what later lookups and Resolve calls see.
    /// </summary>
    public Dictionary<int, RankFormula> DataMap => _dataMap;
    public List<RankFormula> DataList => _dataList;

    public RankFormula GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RankFormula Get(int key) => _dataMap[key];
    public RankFormula this[int key] => _dataMap[key];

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
