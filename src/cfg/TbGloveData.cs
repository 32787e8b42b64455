/*
 * Loads GloveData rows from a JSON node's children into two views of the same objects: an ordered
 * list and a dictionary keyed by ID. Indexing and Get throw on an unknown ID while GetOrDefault
 * returns null; Resolve and TranslateText forward to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the GloveData rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbGloveData
{
    private readonly Dictionary<int, GloveData> _dataMap;
    private readonly List<GloveData> _dataList;
    
    public TbGloveData(JSONNode _json)
    {
        _dataMap = new Dictionary<int, GloveData>();
        _dataList = new List<GloveData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = GloveData.DeserializeGloveData(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Exposes the internal dictionary itself, so adding or removing entries through it changes
    /// what Get finds.
    /// </summary>
    public Dictionary<int, GloveData> DataMap => _dataMap;
    public List<GloveData> DataList => _dataList;

    public GloveData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public GloveData Get(int key) => _dataMap[key];
    public GloveData this[int key] => _dataMap[key];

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
