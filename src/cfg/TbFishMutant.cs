/*
 * Wraps a table that must hold exactly one FishMutant record, checked and deserialized in the
 * constructor, and exposes that record's fields as read-only properties; Resolve and TranslateText
 * forward to the record.
 */
namespace cfg
{
public sealed class TbFishMutant
{
    private readonly FishMutant _data;

    public TbFishMutant(SimpleJSON.JSONNode _json) 
    {
        if (!_json.IsArray) throw new Bright.Serialization.SerializationException();
        
        
        // An array of length zero, or of two or more, fails here, so an empty table throws rather
        // than leaving _data unset.
        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }
        _data = FishMutant.DeserializeFishMutant(_json[0]);
    }

    /// <summary>
    /// Each property re-reads _data on every access, so values reflect the record as it stands
    /// after any Resolve or TranslateText call.
    /// </summary>
    public string Material => _data.Material;
    public string FxLeftEye => _data.FxLeftEye;
    public string FxRightEye => _data.FxRightEye;
    public System.Collections.Generic.List<float> MutantProb => _data.MutantProb;
    public System.Collections.Generic.List<int> ExtraReward => _data.ExtraReward;
    public System.Collections.Generic.List<float> FishingScale => _data.FishingScale;
    public System.Collections.Generic.List<float> AquariumScale => _data.AquariumScale;
    public System.Collections.Generic.List<float> FxFishingScale => _data.FxFishingScale;
    public System.Collections.Generic.List<float> FxAquariumScale => _data.FxAquariumScale;
    public System.Collections.Generic.List<System.Collections.Generic.List<float>> FishingExtraParam => _data.FishingExtraParam;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}
}
