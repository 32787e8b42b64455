/*
 * Turns a JSON array of DiggingCheckerBoardList rows into a table keyed by ID. Construction parses
 * every row; afterwards Resolve and TranslateText walk the rows in the order they appeared in the
 * JSON.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDiggingCheckerBoardList
{
    private readonly Dictionary<int, DiggingCheckerBoardList> _dataMap;
    private readonly List<DiggingCheckerBoardList> _dataList;
    
    public TbDiggingCheckerBoardList(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingCheckerBoardList>();
        _dataList = new List<DiggingCheckerBoardList>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DiggingCheckerBoardList _v = DiggingCheckerBoardList.DeserializeDiggingCheckerBoardList(_row);
            _dataList.Add(_v);
            // With rows whose IDs are 1, 2, 2, the third row throws and no table is returned.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Exposes the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, DiggingCheckerBoardList> DataMap => _dataMap;
    public List<DiggingCheckerBoardList> DataList => _dataList;

    /// <summary>
    /// TryGetValue lets a missing ID yield null instead of an exception.
    /// </summary>
    public DiggingCheckerBoardList GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DiggingCheckerBoardList Get(int key) => _dataMap[key];
    public DiggingCheckerBoardList this[int key] => _dataMap[key];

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
