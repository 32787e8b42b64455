/*
 * Loads CollectingTargetInit rows from the children of a JSON node into an input-ordered list and
 * a dictionary keyed by TaskID, both referring to the same objects. Get, GetOrDefault and the
 * indexer query the dictionary. Resolve and TranslateText forward the table map or translator to
 * each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the CollectingTargetInit rows, both in file order and keyed by TaskID.
/// </summary>
public sealed class TbCollectingTargetInit
{
    private readonly Dictionary<int, CollectingTargetInit> _dataMap;
    private readonly List<CollectingTargetInit> _dataList;
    
    public TbCollectingTargetInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, CollectingTargetInit>();
        _dataList = new List<CollectingTargetInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = CollectingTargetInit.DeserializeCollectingTargetInit(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated TaskID, so each TaskID identifies exactly one
            // row once construction succeeds.
            _dataMap.Add(_v.TaskID, _v);
        }
    }

    public Dictionary<int, CollectingTargetInit> DataMap => _dataMap;
    public List<CollectingTargetInit> DataList => _dataList;

    public CollectingTargetInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public CollectingTargetInit Get(int key) => _dataMap[key];
    public CollectingTargetInit this[int key] => _dataMap[key];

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
