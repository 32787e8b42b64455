/*
 * Indexes GeneralCardWeight rows by CardBoxID after deserializing every child of the JSON root,
 * keeping a parallel list in source order; Resolve and TranslateText are applied row by row.
 */
namespace cfg
{
public sealed class TbGeneralCardWeight
{
    private readonly System.Collections.Generic.Dictionary<int, GeneralCardWeight> _dataMap;
    private readonly System.Collections.Generic.List<GeneralCardWeight> _dataList;
    
    public TbGeneralCardWeight(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, GeneralCardWeight>();
        _dataList = new System.Collections.Generic.List<GeneralCardWeight>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            GeneralCardWeight _v = GeneralCardWeight.DeserializeGeneralCardWeight(_row);
            _dataList.Add(_v);
            // The dictionary key is the row's CardBoxID, so Get(5) returns the row whose CardBoxID
            // is 5; two rows with the same CardBoxID make Add throw.
            _dataMap.Add(_v.CardBoxID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, GeneralCardWeight> DataMap => _dataMap;
    public System.Collections.Generic.List<GeneralCardWeight> DataList => _dataList;

    /// <summary>
    /// GetOrDefault returns null for an unknown CardBoxID instead of throwing.
    /// </summary>
    public GeneralCardWeight GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GeneralCardWeight Get(int key) => _dataMap[key];
    public GeneralCardWeight this[int key] => _dataMap[key];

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
