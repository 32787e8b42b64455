/*
 * Deserializes ClubAvatar rows from each child of a JSON node and keeps them in input order in a
 * list and by ID in a dictionary over the same instances. Resolve gives every row the shared table
 * map and TranslateText gives every row the translator, both walking the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ClubAvatar rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbClubAvatar
{
    private readonly Dictionary<int, ClubAvatar> _dataMap;
    private readonly List<ClubAvatar> _dataList;
    
    public TbClubAvatar(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ClubAvatar>();
        _dataList = new List<ClubAvatar>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ClubAvatar.DeserializeClubAvatar(_row);
            _dataList.Add(_v);
            // Because both collections are filled in the same step, the list count equals the
            // dictionary count once construction finishes.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ClubAvatar> DataMap => _dataMap;
    public List<ClubAvatar> DataList => _dataList;

    public ClubAvatar GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ClubAvatar Get(int key) => _dataMap[key];
    public ClubAvatar this[int key] => _dataMap[key];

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
