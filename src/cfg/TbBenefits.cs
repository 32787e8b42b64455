/*
 * Creates one Benefits object per child of the JSON node and stores it twice by reference: in a
 * list for ordered iteration and in an Id-keyed dictionary for lookup. Resolve and TranslateText
 * each make one pass over the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Benefits rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbBenefits
{
    private readonly Dictionary<int, Benefits> _dataMap;
    private readonly List<Benefits> _dataList;
    
    public TbBenefits(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Benefits>();
        _dataList = new List<Benefits>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Benefits.DeserializeBenefits(_row);
            _dataList.Add(_v);
            // An empty JSON node leaves both collections empty, and a repeated Id throws from Add.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, Benefits> DataMap => _dataMap;
    public List<Benefits> DataList => _dataList;

    public Benefits GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Benefits Get(int key) => _dataMap[key];
    public Benefits this[int key] => _dataMap[key];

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
