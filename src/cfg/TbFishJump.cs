/*
 * Loads FishJump rows from a JSON array into a list kept in file order and a dictionary keyed by
 * each row's Type, then offers lookups by that key; Resolve and TranslateText pass their arguments
 * to every row in list order.
 */
namespace cfg
{
public sealed class TbFishJump
{
    private readonly System.Collections.Generic.Dictionary<int, FishJump> _dataMap;
    private readonly System.Collections.Generic.List<FishJump> _dataList;
    
    public TbFishJump(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FishJump>();
        _dataList = new System.Collections.Generic.List<FishJump>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FishJump _v = FishJump.DeserializeFishJump(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Type, so two rows sharing a Type abort
            // construction and no table is produced.
            _dataMap.Add(_v.Type, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, FishJump> DataMap => _dataMap;
    public System.Collections.Generic.List<FishJump> DataList => _dataList;

    public FishJump GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishJump Get(int key) => _dataMap[key];
    public FishJump this[int key] => _dataMap[key];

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
