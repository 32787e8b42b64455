/*
 * Loads CountryPoints rows from a JSON array into a list that keeps file order and a dictionary
 * keyed by each row's Country string. It then offers lookups plus Resolve and TranslateText passes
 * over the whole list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbCountryPoints
{
    private readonly Dictionary<string, CountryPoints> _dataMap;
    private readonly List<CountryPoints> _dataList;
    
    public TbCountryPoints(JSONNode _json)
    {
        _dataMap = new Dictionary<string, CountryPoints>();
        _dataList = new List<CountryPoints>();
        
        foreach(JSONNode _row in _json.Children)
        {
            CountryPoints _v = CountryPoints.DeserializeCountryPoints(_row);
            _dataList.Add(_v);
            // A repeated or null Country makes Dictionary.Add throw, so the whole table fails to
            // load rather than keeping one of the rows.
            _dataMap.Add(_v.Country, _v);
        }
    }

    public Dictionary<string, CountryPoints> DataMap => _dataMap;
    public List<CountryPoints> DataList => _dataList;

    public CountryPoints GetOrDefault(string key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public CountryPoints Get(string key) => _dataMap[key];
    public CountryPoints this[string key] => _dataMap[key];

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
