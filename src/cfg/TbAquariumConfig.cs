/*
 * Wraps a table that holds exactly one AquariumConfig record and exposes that record's fields as
 * properties that read straight from it.
 */
namespace cfg
{
using SimpleJSON;


/// <summary>
/// One-row table: its single AquariumConfig record, whose fields it forwards.
/// </summary>
public sealed class TbAquariumConfig
{
    private readonly AquariumConfig _data;

    public TbAquariumConfig(JSONNode _json)
    {
        // The JSON must be an array of exactly one element. An empty array or two rows throws
        // SerializationException, and a value that is not an array fails the first check.
        if (!_json.IsArray) throw new Bright.Serialization.SerializationException();
        if (_json.Count != 1) throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        _data = AquariumConfig.DeserializeAquariumConfig(_json[0]);
    }

    /// <summary>
    /// The forwarding properties read _data on every access, so text changed by TranslateText shows
    /// through them.
    /// </summary>
    public System.Collections.Generic.List<int> AquariumSpFishList => _data.AquariumSpFishList;
    public float AdAccelerate => _data.AdAccelerate;
    public float AdAccelerateFirst => _data.AdAccelerateFirst;
    public int AdAccelerateDiamondCost => _data.AdAccelerateDiamondCost;
    public int AdMaxTime => _data.AdMaxTime;
    public int RefreshTime => _data.RefreshTime;
    public string MutantMaterial => _data.MutantMaterial;
    public int RaidChangeTimes => _data.RaidChangeTimes;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // Resolve and TranslateText act only on the single record.
        _data.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}

}
