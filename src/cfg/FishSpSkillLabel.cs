/*
 * Serves as the abstract base for special-skill actions and as their factory.
 * DeserializeFishSpSkillLabel reads the $type string and constructs a Freeze, ElectricShock or
 * Corrupt, passing each the whole node.
 */
namespace cfg
{
public abstract class FishSpSkillLabel :  Bright.Config.BeanBase 
{
    public FishSpSkillLabel(SimpleJSON.JSONNode _json) 
    {
        json = _json;
    }

    public FishSpSkillLabel() 
    {
    }

    public static FishSpSkillLabel DeserializeFishSpSkillLabel(SimpleJSON.JSONNode _json)
    {
        // Matching is exact and case-sensitive. A missing $type, or any other value such as
        // freeze, falls to the default branch and throws SerializationException.
        switch((string)_json["$type"])
        {
           case "Freeze" : return new cfg.Freeze(_json);
           case "ElectricShock" : return new cfg.ElectricShock(_json);
           case "Corrupt" : return new cfg.Corrupt(_json);
           default : throw new Bright.Serialization.SerializationException();
        }
    }

    public virtual void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public virtual void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
