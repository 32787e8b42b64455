/*
 * Reads three integers, Type, Weight and SkillIndex, from one JSON object, throwing
 * SerializationException if any of them is not a number. A second constructor takes the three
 * values directly and leaves json null.
 */
using Bright.Serialization;

namespace cfg
{
public sealed class FishStruggle : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Checks and reads the keys in the order Type, Weight, SkillIndex; IsNumber only confirms a
    /// number, so a fractional value passes the check and is then cast to int.
    /// </summary>
    public FishStruggle(SimpleJSON.JSONNode _json)
    {
        { if(!_json["Type"].IsNumber) { throw new SerializationException(); } Type = (int)_json["Type"]; }
        { if(!_json["Weight"].IsNumber) { throw new SerializationException(); } Weight = (int)_json["Weight"]; }
        { if(!_json["SkillIndex"].IsNumber) { throw new SerializationException(); } SkillIndex = (int)_json["SkillIndex"]; }
        json = _json;
    }

    public FishStruggle(int Type, int Weight, int SkillIndex ) {
        this.Type = Type;
        this.Weight = Weight;
        this.SkillIndex = SkillIndex;
    }

    public static FishStruggle DeserializeFishStruggle(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishStruggle(_json);
    }

    public int Type { get; private set; }
    public int Weight { get; private set; }
    public int SkillIndex { get; private set; }
   
    public const int __ID__ = -1800835243;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints every field followed by a comma, e.g. Type 1, Weight 5 and SkillIndex 0 give "{
        // Type:1,Weight:5,SkillIndex:0,}".
        return "{ "
        + "Type:" + Type + ","
        + "Weight:" + Weight + ","
        + "SkillIndex:" + SkillIndex + ","
        + "}";
    }
}

}
