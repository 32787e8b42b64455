/*
 * Parses one rod enhancement record from a JSON node into four integers and seven lists, two of
 * them nested one level deep. Every scalar and every list element is type-checked before it is
 * read, and the first mismatch throws SerializationException, so the caller never gets a partly
 * filled record. The field-wise constructor stores the given lists without any checks. Resolve and
 * TranslateText do nothing here, so the record stays as loaded.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;





namespace cfg
{
public sealed class RodEnhancement :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The node this record was parsed from. It stays null when the record is built through the
    /// field-wise constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Fields are read in a fixed order, and the first value of the wrong type throws
    /// SerializationException. Each list is sized to its array's Count and filled in JSON order,
    /// and an empty array yields an empty list. PerkDataList and EnhanceBasicStatList need an array
    /// of arrays: [["a","b"],["c"]] becomes two inner lists of lengths 2 and 1, while [["a"],5]
    /// throws on the 5 because it is not an array.
    /// </summary>
    public RodEnhancement(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["MaxEnhancement"].IsNumber) { throw new SerializationException(); }  MaxEnhancement = (int)_json["MaxEnhancement"]; }
        { if(!_json["FragmentID"].IsNumber) { throw new SerializationException(); }  FragmentID = (int)_json["FragmentID"]; }
        { if(!_json["DuplicationTransformed"].IsNumber) { throw new SerializationException(); }  DuplicationTransformed = (int)_json["DuplicationTransformed"]; }
        { var _json1 = _json["EnhancementTransformed"]; if(!_json1.IsArray) { throw new SerializationException(); } EnhancementTransformed = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  EnhancementTransformed.Add(__v); }   }
        { if(!_json["DefaultPerk"].IsNumber) { throw new SerializationException(); }  DefaultPerk = (int)_json["DefaultPerk"]; }
        { var _json1 = _json["PerkUnlockOrder"]; if(!_json1.IsArray) { throw new SerializationException(); } PerkUnlockOrder = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  PerkUnlockOrder.Add(__v); }   }
        { var _json1 = _json["PerkIDList"]; if(!_json1.IsArray) { throw new SerializationException(); } PerkIDList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  PerkIDList.Add(__v); }   }
        { var _json1 = _json["PerkDataList"]; if(!_json1.IsArray) { throw new SerializationException(); } PerkDataList = new System.Collections.Generic.List<System.Collections.Generic.List<string>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<string> __v;  { var _json3 = __e; if(!_json3.IsArray) { throw new SerializationException(); } __v = new System.Collections.Generic.List<string>(_json3.Count); foreach(SimpleJSON.JSONNode __e3 in _json3.Children) { string __v3;  { if(!__e3.IsString) { throw new SerializationException(); }  __v3 = __e3; }  __v.Add(__v3); }   }  PerkDataList.Add(__v); }   }
        { var _json1 = _json["EnhanceBasicStat"]; if(!_json1.IsArray) { throw new SerializationException(); } EnhanceBasicStat = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  { if(!__e.IsNumber) { throw new SerializationException(); }  __v = (int)__e; }  EnhanceBasicStat.Add(__v); }   }
        { var _json1 = _json["EnhanceBasicStatList"]; if(!_json1.IsArray) { throw new SerializationException(); } EnhanceBasicStatList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<int> __v;  { var _json3 = __e; if(!_json3.IsArray) { throw new SerializationException(); } __v = new System.Collections.Generic.List<int>(_json3.Count); foreach(SimpleJSON.JSONNode __e3 in _json3.Children) { int __v3;  { if(!__e3.IsNumber) { throw new SerializationException(); }  __v3 = (int)__e3; }  __v.Add(__v3); }   }  EnhanceBasicStatList.Add(__v); }   }
    json = _json;
    }

    /// <summary>
    /// Performs no type checks and keeps the caller's list instances, so later changes to those
    /// lists show through this record. json stays null.
    /// </summary>
    public RodEnhancement(int ID, int MaxEnhancement, int FragmentID, int DuplicationTransformed, System.Collections.Generic.List<int> EnhancementTransformed, int DefaultPerk, System.Collections.Generic.List<int> PerkUnlockOrder, System.Collections.Generic.List<int> PerkIDList, System.Collections.Generic.List<System.Collections.Generic.List<string>> PerkDataList, System.Collections.Generic.List<int> EnhanceBasicStat, System.Collections.Generic.List<System.Collections.Generic.List<int>> EnhanceBasicStatList ) 
    {
        this.ID = ID;
        this.MaxEnhancement = MaxEnhancement;
        this.FragmentID = FragmentID;
        this.DuplicationTransformed = DuplicationTransformed;
        this.EnhancementTransformed = EnhancementTransformed;
        this.DefaultPerk = DefaultPerk;
        this.PerkUnlockOrder = PerkUnlockOrder;
        this.PerkIDList = PerkIDList;
        this.PerkDataList = PerkDataList;
        this.EnhanceBasicStat = EnhanceBasicStat;
        this.EnhanceBasicStatList = EnhanceBasicStatList;
    }

    /// <summary>
    /// Forwards to the JSON constructor, so a malformed node throws the same
    /// SerializationException.
    /// </summary>
    public static RodEnhancement DeserializeRodEnhancement(JSONNode _json)
    {
        return new cfg.RodEnhancement(_json);
    }

    public int ID { get; private set; }
    public int MaxEnhancement { get; private set; }
    public int FragmentID { get; private set; }
    public int DuplicationTransformed { get; private set; }
    /// <summary>
    /// The private setters only stop the list references from being replaced. Each List&lt;T&gt; is
    /// still mutable, so callers can add, remove or change elements.
    /// </summary>
    public System.Collections.Generic.List<int> EnhancementTransformed { get; private set; }
    public int DefaultPerk { get; private set; }
    public System.Collections.Generic.List<int> PerkUnlockOrder { get; private set; }
    public System.Collections.Generic.List<int> PerkIDList { get; private set; }
    /// <summary>
    /// Each inner list holds strings exactly as they appear in the JSON; parsing does not convert
    /// them to numbers.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<string>> PerkDataList { get; private set; }
    public System.Collections.Generic.List<int> EnhanceBasicStat { get; private set; }
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> EnhanceBasicStatList { get; private set; }
    

    /// <summary>
    /// Fixed identifier returned by GetTypeId. Each of the five classes here uses a different
    /// value.
    /// </summary>
    public const int __ID__ = -533694235;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Takes no action: FragmentID, DefaultPerk and the ID lists stay plain integers and are not
    /// looked up in _tables.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }
    
    /// <summary>
    /// Does nothing, since none of these fields carries a localization key.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists, including the nested ones, are printed through CollectionToString. Every field,
        // the last one too, is followed by a comma.
        return "{ "
        + "ID:" + ID + ","
        + "MaxEnhancement:" + MaxEnhancement + ","
        + "FragmentID:" + FragmentID + ","
        + "DuplicationTransformed:" + DuplicationTransformed + ","
        + "EnhancementTransformed:" + Bright.Common.StringUtil.CollectionToString(EnhancementTransformed) + ","
        + "DefaultPerk:" + DefaultPerk + ","
        + "PerkUnlockOrder:" + Bright.Common.StringUtil.CollectionToString(PerkUnlockOrder) + ","
        + "PerkIDList:" + Bright.Common.StringUtil.CollectionToString(PerkIDList) + ","
        + "PerkDataList:" + Bright.Common.StringUtil.CollectionToString(PerkDataList) + ","
        + "EnhanceBasicStat:" + Bright.Common.StringUtil.CollectionToString(EnhanceBasicStat) + ","
        + "EnhanceBasicStatList:" + Bright.Common.StringUtil.CollectionToString(EnhanceBasicStatList) + ","
        + "}";
    }
}
}
