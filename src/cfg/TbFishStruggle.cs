/*
 * Turns each child of the JSON root into a FishStruggle row, collecting rows in a list in source
 * order and indexing them in a dictionary by the row's Type; Resolve and TranslateText run over
 * every row.
 */
namespace cfg
{
public sealed class TbFishStruggle
{
    private readonly System.Collections.Generic.Dictionary<int, FishStruggle> _dataMap;
    private readonly System.Collections.Generic.List<FishStruggle> _dataList;
    
    public TbFishStruggle(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FishStruggle>();
        _dataList = new System.Collections.Generic.List<FishStruggle>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FishStruggle _v = FishStruggle.DeserializeFishStruggle(_row);
            _dataList.Add(_v);
            // Type is the key, so each Type may appear once; a repeat makes Add throw after the
            // row was already appended to the list, and the exception leaves the constructor.
            _dataMap.Add(_v.Type, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, FishStruggle> DataMap => _dataMap;
    public System.Collections.Generic.List<FishStruggle> DataList => _dataList;

    public FishStruggle GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishStruggle Get(int key) => _dataMap[key];
    public FishStruggle this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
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
