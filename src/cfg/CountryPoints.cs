/*
 * Associates a Country string with two integers named for iOS and Android. The values are read
 * from checked JSON or given directly.
 */
namespace cfg
{
public sealed class CountryPoints :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Country must be a JSON string and both point keys must be numbers. Country is not matched
    /// against anything, so any text is accepted.
    /// </summary>
    public CountryPoints(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Country"].IsString) { throw new Bright.Serialization.SerializationException(); } Country = (string)_json["Country"]; }
        { if(!_json["IosInitPoints"].IsNumber) { throw new Bright.Serialization.SerializationException(); } IosInitPoints = (int)_json["IosInitPoints"]; }
        { if(!_json["AndroidInitPoints"].IsNumber) { throw new Bright.Serialization.SerializationException(); } AndroidInitPoints = (int)_json["AndroidInitPoints"]; }
        json = _json;
    }

    public CountryPoints(string Country, int IosInitPoints, int AndroidInitPoints ) 
    {
        this.Country = Country;
        this.IosInitPoints = IosInitPoints;
        this.AndroidInitPoints = AndroidInitPoints;
    }

    public static CountryPoints DeserializeCountryPoints(SimpleJSON.JSONNode _json)
    {
        return new cfg.CountryPoints(_json);
    }

    public string Country { get; private set; }
    public int IosInitPoints { get; private set; }
    public int AndroidInitPoints { get; private set; }

    public const int __ID__ = -950974471;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For Country "AB" with 100 and 120 this produces "{
        // Country:AB,IosInitPoints:100,AndroidInitPoints:120,}", with no quotes around the text.
        return "{ "
        + "Country:" + Country + ","
        + "IosInitPoints:" + IosInitPoints + ","
        + "AndroidInitPoints:" + AndroidInitPoints + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
