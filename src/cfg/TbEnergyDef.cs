/*
 * Builds the EnergyDef table from a JSON array, keyed by each row's Mag value, with list order
 * matching the JSON.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbEnergyDef
{
    private readonly Dictionary<int, EnergyDef> _dataMap;
    private readonly List<EnergyDef> _dataList;
    
    public TbEnergyDef(JSONNode _json)
    {
        _dataMap = new Dictionary<int, EnergyDef>();
        _dataList = new List<EnergyDef>();
        
        foreach(JSONNode _row in _json.Children)
        {
            EnergyDef _v = EnergyDef.DeserializeEnergyDef(_row);
            _dataList.Add(_v);
            // Mag is the key, so two rows with equal Mag make Dictionary.Add throw and the table
            // is not created.
            _dataMap.Add(_v.Mag, _v);
        }
    }

    public Dictionary<int, EnergyDef> DataMap => _dataMap;
    public List<EnergyDef> DataList => _dataList;

    /// <summary>
    /// Yields null when no row has the given Mag.
    /// </summary>
    public EnergyDef GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EnergyDef Get(int key) => _dataMap[key];
    public EnergyDef this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Applies the translator to each row in turn.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
