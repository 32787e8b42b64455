/*
 * Describes one account record: numeric settings, icon and image names, a localized title and an
 * integer list. The JSON constructor reads the fields in declaration order and checks the type of
 * each. It throws SerializationException at the first mismatch, so nothing after that field is
 * read. The title comes from a nested object whose "key" and "text" strings fill Title_l10n_key
 * and Title. After loading, TranslateText swaps Title for the translator's result; Resolve has
 * nothing to link.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class Account :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public Account(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Rewards"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  Rewards = (int)_json["Rewards"]; }
        { if(!_json["Icon"].IsString) { throw new  Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"]; }
        { if(!_json["Img"].IsString) { throw new  Bright.Serialization.SerializationException(); }  Img = (string)_json["Img"]; }
        { if(!_json["Title"]["key"].IsString) { throw new  Bright.Serialization.SerializationException(); }  Title_l10n_key = (string)_json["Title"]["key"]; }
        { if(!_json["Title"]["text"].IsString) { throw new  Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"]; }
        { var __json0 = _json["DisplaySwitch"]; if(!__json0.IsArray) { throw new SerializationException(); } DisplaySwitch = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  { if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; }   DisplaySwitch.Add(__v0); }  }
        { if(!_json["CashMag"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  CashMag = (int)_json["CashMag"]; }
        { if(!_json["CashMagLimited"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  CashMagLimited = (int)_json["CashMagLimited"]; }
        { if(!_json["EnergyLimit"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  EnergyLimit = (int)_json["EnergyLimit"]; }
        { if(!_json["EnergyRecover"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  EnergyRecover = (int)_json["EnergyRecover"]; }
        { if(!_json["EventFishCashMag"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  EventFishCashMag = (int)_json["EventFishCashMag"]; }
        { if(!_json["EventFishDamage"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  EventFishDamage = (int)_json["EventFishDamage"]; }
        { if(!_json["AquariumLimit"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  AquariumLimit = (int)_json["AquariumLimit"]; }
        { if(!_json["AquariumCashMag"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  AquariumCashMag = (int)_json["AquariumCashMag"]; }
        // Stored last, only after every field has passed its check, so a half-read node is never
        // kept.
        json= _json;
    }


    /// <summary>
    /// Value constructor with no checks and no title key parameter, so Title_l10n_key stays null on
    /// this path and TranslateText then passes null as the key.
    /// </summary>
    public Account(int ID, int Rewards, string Icon, string Img, string Title, System.Collections.Generic.List<int> DisplaySwitch, int CashMag, int CashMagLimited, int EnergyLimit, int EnergyRecover, int EventFishCashMag, int EventFishDamage, int AquariumLimit, int AquariumCashMag ) 
    {
        this.ID = ID;
        this.Rewards = Rewards;
        this.Icon = Icon;
        this.Img = Img;
        this.Title = Title;
        // The list is taken by reference, not copied.
        this.DisplaySwitch = DisplaySwitch;
        this.CashMag = CashMag;
        this.CashMagLimited = CashMagLimited;
        this.EnergyLimit = EnergyLimit;
        this.EnergyRecover = EnergyRecover;
        this.EventFishCashMag = EventFishCashMag;
        this.EventFishDamage = EventFishDamage;
        this.AquariumLimit = AquariumLimit;
        this.AquariumCashMag = AquariumCashMag;
    }

    /// <summary>
    /// Static factory that only forwards to the JSON constructor, so it applies the same checks.
    /// </summary>
    public static Account DeserializeAccount(SimpleJSON.JSONNode _json)
    {
        return new cfg.Account(_json);
    }

    public int ID { get; private set; }
    public int Rewards { get; private set; }
    public string Icon { get; private set; }
    public string Img { get; private set; }
    public string Title { get; private set; }
    /// <summary>
    /// Get-only, so only a constructor can set it; TranslateText reads it but never changes it.
    /// </summary>
    public string Title_l10n_key { get; }
    /// <summary>
    /// Built element by element from a JSON array of numbers; an empty array gives an empty list,
    /// and a non-number element throws.
    /// </summary>
    public System.Collections.Generic.List<int> DisplaySwitch { get; private set; }
    public int CashMag { get; private set; }
    public int CashMagLimited { get; private set; }
    public int EnergyLimit { get; private set; }
    public int EnergyRecover { get; private set; }
    public int EventFishCashMag { get; private set; }
    public int EventFishDamage { get; private set; }
    public int AquariumLimit { get; private set; }
    public int AquariumCashMag { get; private set; }

    public const int __ID__ = 487334413;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator gets the key first and the current Title second, and its return value
    /// replaces Title. Example: key "k1" with text "Hi" calls translator("k1", "Hi"). A second call
    /// would pass the already translated Title as the second argument.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
    }

    /// <summary>
    /// Lists DisplaySwitch through StringUtil.CollectionToString and leaves Title_l10n_key out.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Rewards:" + Rewards + ","
        + "Icon:" + Icon + ","
        + "Img:" + Img + ","
        + "Title:" + Title + ","
        + "DisplaySwitch:" + Bright.Common.StringUtil.CollectionToString(DisplaySwitch) + ","
        + "CashMag:" + CashMag + ","
        + "CashMagLimited:" + CashMagLimited + ","
        + "EnergyLimit:" + EnergyLimit + ","
        + "EnergyRecover:" + EnergyRecover + ","
        + "EventFishCashMag:" + EventFishCashMag + ","
        + "EventFishDamage:" + EventFishDamage + ","
        + "AquariumLimit:" + AquariumLimit + ","
        + "AquariumCashMag:" + AquariumCashMag + ","
        + "}";
    }
}
}
