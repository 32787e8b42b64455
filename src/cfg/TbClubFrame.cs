/*
 * Builds ClubFrame rows from a JSON node, one per child, storing each in an ordered list and in a
 * dictionary keyed by ID. Resolve and TranslateText forward the table map or translator to every
 * row, and each row's own methods decide what to do with them.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ClubFrame rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbClubFrame
{
    private readonly Dictionary<int, ClubFrame> _dataMap;
    private readonly List<ClubFrame> _dataList;
    
    public TbClubFrame(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ClubFrame>();
        _dataList = new List<ClubFrame>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ClubFrame.DeserializeClubFrame(_row);
            _dataList.Add(_v);
            // Add throws ArgumentException if the ID is already present, so duplicate IDs stop
            // construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ClubFrame> DataMap => _dataMap;
    public List<ClubFrame> DataList => _dataList;

    public ClubFrame GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ClubFrame Get(int key) => _dataMap[key];
    public ClubFrame this[int key] => _dataMap[key];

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
