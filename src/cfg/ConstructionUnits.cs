/*
 * Holds one unit entry: an ID, a Prefab string, three floats and two integer point values. The
 * JSON constructor requires Prefab to be a JSON string and every other key to be a number, and
 * throws SerializationException on the first mismatch. The value constructor accepts any
 * arguments, including a null Prefab.
 */
namespace cfg
{
public sealed class ConstructionUnits :  Bright.Config.BeanBase 
{
    /// <summary>
    /// A Prefab stored as a JSON number, such as 12, fails IsString and throws rather than being
    /// converted.
    /// </summary>
    public ConstructionUnits(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"]; }
        { if(!_json["Prefab"].IsString) { throw new Bright.Serialization.SerializationException(); } Prefab = (string)_json["Prefab"]; }
        { if(!_json["Height"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Height = (float)_json["Height"]; }
        { if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Weight = (float)_json["Weight"]; }
        { if(!_json["UnlockedHeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); } UnlockedHeight = (float)_json["UnlockedHeight"]; }
        { if(!_json["FallPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } FallPoint = (int)_json["FallPoint"]; }
        { if(!_json["StackPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } StackPoint = (int)_json["StackPoint"]; }
        // Set last, so json is present only on objects whose seven keys were all read.
        json = _json;
    }

    public ConstructionUnits(int ID, string Prefab, float Height, float Weight, float UnlockedHeight, int FallPoint, int StackPoint ) 
    {
        this.ID = ID;
        this.Prefab = Prefab;
        this.Height = Height;
        this.Weight = Weight;
        this.UnlockedHeight = UnlockedHeight;
        this.FallPoint = FallPoint;
        this.StackPoint = StackPoint;
    }

    public static ConstructionUnits DeserializeConstructionUnits(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionUnits(_json);
    }

    public int ID { get; private set; }
    public string Prefab { get; private set; }
    public float Height { get; private set; }
    public float Weight { get; private set; }
    public float UnlockedHeight { get; private set; }
    public int FallPoint { get; private set; }
    public int StackPoint { get; private set; }

    public const int __ID__ = 2110550270;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // A null Prefab can only come from the value constructor. It shows as nothing between
        // "Prefab:" and the comma, because string concatenation treats null as empty.
        return "{ "
        + "ID:" + ID + ","
        + "Prefab:" + Prefab + ","
        + "Height:" + Height + ","
        + "Weight:" + Weight + ","
        + "UnlockedHeight:" + UnlockedHeight + ","
        + "FallPoint:" + FallPoint + ","
        + "StackPoint:" + StackPoint + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
