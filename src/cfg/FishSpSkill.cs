/*
 * Wraps a skill ID together with a polymorphic FishSpSkillLabel action, which the JSON constructor
 * builds through FishSpSkillLabel.DeserializeFishSpSkillLabel. Resolve and TranslateText forward
 * to that action, so any table links or text inside the concrete subtype are handled there.
 */
namespace cfg
{
public sealed class FishSpSkill :  Bright.Config.BeanBase 
{
    public FishSpSkill(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // FishSpSkillDef must be a JSON object. Its $type member then picks the concrete subtype,
        // and an unknown value throws.
        if(!_json["FishSpSkillDef"].IsObject) { throw new Bright.Serialization.SerializationException(); }  FishSpSkillDef = cfg.FishSpSkillLabel.DeserializeFishSpSkillLabel(_json["FishSpSkillDef"]);
        json = _json;
    }

    public FishSpSkill(int ID, cfg.FishSpSkillLabel FishSpSkillDef ) 
    {
        this.ID = ID;
        this.FishSpSkillDef = FishSpSkillDef;
    }

    public static FishSpSkill DeserializeFishSpSkill(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishSpSkill(_json);
    }

    /// <summary>
    /// 技能ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 技能action
    /// </summary>
    public cfg.FishSpSkillLabel FishSpSkillDef { get; private set; }
    public const int __ID__ = -1587006372;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // The null check only matters for instances built by the value constructor; the JSON path
        // never leaves FishSpSkillDef null.
        FishSpSkillDef?.Resolve(_tables);
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        FishSpSkillDef?.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "FishSpSkillDef:" + FishSpSkillDef?.ToString() + ","
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
