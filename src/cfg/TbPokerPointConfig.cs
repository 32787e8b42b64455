/*
 * Deserializes every child of a JSON array into a PokerPointConfig, appending it to a list in
 * input order and mapping it by ID in a dictionary. Once built, Resolve and TranslateText hand
 * each row, in list order, the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerPointConfig rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPokerPointConfig
{
    private readonly Dictionary<int, PokerPointConfig> _dataMap;
    private readonly List<PokerPointConfig> _dataList;
    
    public TbPokerPointConfig(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerPointConfig>();
        _dataList = new List<PokerPointConfig>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerPointConfig.DeserializePokerPointConfig(_row);
            _dataList.Add(_v);
            // A duplicate ID makes Dictionary.Add throw ArgumentException, aborting the
            // constructor, so no table is built from such input.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PokerPointConfig> DataMap => _dataMap;
    public List<PokerPointConfig> DataList => _dataList;

    public PokerPointConfig GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerPointConfig Get(int key) => _dataMap[key];
    public PokerPointConfig this[int key] => _dataMap[key];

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
