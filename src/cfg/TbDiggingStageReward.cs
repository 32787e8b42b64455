/*
 * Stores DiggingStageReward configuration rows from JSON by StageID. It offers lookup by stage
 * plus two passes over every row: Resolve with a dictionary of tables and TranslateText with a
 * two-string-to-string translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDiggingStageReward
{
    private readonly Dictionary<int, DiggingStageReward> _dataMap;
    private readonly List<DiggingStageReward> _dataList;
    
    public TbDiggingStageReward(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DiggingStageReward>();
        _dataList = new List<DiggingStageReward>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DiggingStageReward _v = DiggingStageReward.DeserializeDiggingStageReward(_row);
            _dataList.Add(_v);
            // StageID must be unique across rows; a repeat throws from Dictionary.Add.
            _dataMap.Add(_v.StageID, _v);
        }
    }

    public Dictionary<int, DiggingStageReward> DataMap => _dataMap;
    public List<DiggingStageReward> DataList => _dataList;

    /// <summary>
    /// For a stage not in the table this returns null; Get and the indexer throw instead.
    /// </summary>
    public DiggingStageReward GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DiggingStageReward Get(int key) => _dataMap[key];
    public DiggingStageReward this[int key] => _dataMap[key];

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
