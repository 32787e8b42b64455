/*
 * Turns one JSON node into a perk record, checking each field's type and throwing
 * SerializationException on the first mismatch. Desc comes from an object holding a localization
 * key and a default text, and TranslateText later replaces that text using the key.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;





namespace cfg
{
public sealed class RodEnhancePerk :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// PerkType is cast from an integer without checking that it names a defined RodPerkType
    /// member, so unknown values are kept. Both parts of Desc must be strings.
    /// </summary>
    public RodEnhancePerk(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["PerkType"].IsNumber) { throw new SerializationException(); }  PerkType = (RodPerkType)_json["PerkType"].AsInt; }
        { if(!_json["Icon"].IsString) { throw new SerializationException(); }  Icon = _json["Icon"]; }
        { if(!_json["Desc"]["key"].IsString) { throw new SerializationException(); }  Desc_l10n_key = _json["Desc"]["key"];  if(!_json["Desc"]["text"].IsString) { throw new SerializationException(); }  Desc = _json["Desc"]["text"]; }
    json = _json;
    }

    /// <summary>
    /// Desc_l10n_key and json are never set here, so they stay null for perks built this way.
    /// </summary>
    public RodEnhancePerk(int ID, RodPerkType PerkType, string Icon, string Desc ) 
    {
        this.ID = ID;
        this.PerkType = PerkType;
        this.Icon = Icon;
        this.Desc = Desc;
    }

    public static RodEnhancePerk DeserializeRodEnhancePerk(JSONNode _json)
    {
        return new cfg.RodEnhancePerk(_json);
    }

    public int ID { get; private set; }
    public RodPerkType PerkType { get; private set; }
    public string Icon { get; private set; }
    public string Desc { get; private set; }
    public string Desc_l10n_key { get;}

    public const int __ID__ = -534558059;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }
    
    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator receives the key and the current Desc, so a repeated call passes already
        // translated text rather than the JSON text.
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        // Desc_l10n_key and json are left out of the printed form.
        return "{ "
        + "ID:" + ID + ","
        + "PerkType:" + PerkType + ","
        + "Icon:" + Icon + ","
        + "Desc:" + Desc + ","
        + "}";
    }
}
}
