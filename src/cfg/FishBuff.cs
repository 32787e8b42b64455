/*
 * Holds one buff definition read from JSON: display data, timing, audio and effect strings, three
 * localized texts and a polymorphic BuffParam rule. The JSON constructor validates every field in
 * order. It hands the BuffParam object to FishBuffType.DeserializeFishBuffType, which picks the
 * concrete rule class from the node's $type tag. After loading, Resolve and TranslateText call
 * into BuffParam before doing this object's own work, so the nested rule is linked and translated
 * together with the buff.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class FishBuff : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -468241685;

    /// <summary>
    /// BuffParam must be a JSON object, and its own parse throws as well when the $type is not
    /// recognized. Booleans are accepted only as JSON true or false, so 1 or "true" throws. Title,
    /// Desc and RemarkDesc each come from a nested object whose key and text must both be strings.
    /// </summary>
    public FishBuff(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Icon"].IsString) { throw new SerializationException(); }  Icon = _json["Icon"]; }
        { if(!_json["GroupId"].IsNumber) { throw new SerializationException(); }  GroupId = (int)_json["GroupId"]; }
        { if(!_json["SortID"].IsNumber) { throw new SerializationException(); }  SortID = (int)_json["SortID"]; }
        { if(!_json["BuffParam"].IsObject) { throw new SerializationException(); }  BuffParam = FishBuffType.DeserializeFishBuffType(_json["BuffParam"]); }
        { if(!_json["IsMapBuff"].IsBoolean) { throw new SerializationException(); }  IsMapBuff = _json["IsMapBuff"]; }
        { if(!_json["CountDown"].IsNumber) { throw new SerializationException(); }  CountDown = (int)_json["CountDown"]; }
        { if(!_json["Audio"].IsString) { throw new SerializationException(); }  Audio = _json["Audio"]; }
        { if(!_json["RemarkNode"].IsString) { throw new SerializationException(); }  RemarkNode = _json["RemarkNode"]; }
        { var _json0 = _json["RemarkIcon"]; if(!_json0.IsArray) { throw new SerializationException(); } RemarkIcon = new System.Collections.Generic.List<string>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { string __v0; if(!__e0.IsString) { throw new SerializationException(); }  __v0 = __e0;  RemarkIcon.Add(__v0); }   }
        { if(!_json["Title"]["key"].IsString) { throw new SerializationException(); } Title_l10n_key = _json["Title"]["key"]; if(!_json["Title"]["text"].IsString) { throw new SerializationException(); }  Title = _json["Title"]["text"]; }
        { if(!_json["Desc"]["key"].IsString) { throw new SerializationException(); } Desc_l10n_key = _json["Desc"]["key"]; if(!_json["Desc"]["text"].IsString) { throw new SerializationException(); }  Desc = _json["Desc"]["text"]; }
        { if(!_json["RemarkDesc"]["key"].IsString) { throw new SerializationException(); } RemarkDesc_l10n_key = _json["RemarkDesc"]["key"]; if(!_json["RemarkDesc"]["text"].IsString) { throw new SerializationException(); }  RemarkDesc = _json["RemarkDesc"]["text"]; }
        { if(!_json["SceneFx"].IsString) { throw new SerializationException(); }  SceneFx = _json["SceneFx"]; }
        { if(!_json["IsDarkness"].IsBoolean) { throw new SerializationException(); }  IsDarkness = _json["IsDarkness"]; }
        json = _json;
    }

    /// <summary>
    /// BuffParam is stored as given and may be null; the null-conditional calls in Resolve and
    /// TranslateText allow for that. The three localization keys are get-only and are not
    /// parameters, so they stay unset here.
    /// </summary>
    public FishBuff(int ID, string Icon, int GroupId, int SortID, cfg.FishBuffType BuffParam, bool IsMapBuff, int CountDown, string Audio, string RemarkNode, System.Collections.Generic.List<string> RemarkIcon, string Title, string Desc, string RemarkDesc, string SceneFx, bool IsDarkness ) 
    {
        this.ID = ID;
        this.Icon = Icon;
        this.GroupId = GroupId;
        this.SortID = SortID;
        this.BuffParam = BuffParam;
        this.IsMapBuff = IsMapBuff;
        this.CountDown = CountDown;
        this.Audio = Audio;
        this.RemarkNode = RemarkNode;
        this.RemarkIcon = RemarkIcon;
        this.Title = Title;
        this.Desc = Desc;
        this.RemarkDesc = RemarkDesc;
        this.SceneFx = SceneFx;
        this.IsDarkness = IsDarkness;
        
    }

    public static FishBuff DeserializeFishBuff(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishBuff(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    public string Icon { get; private set; }
    public int GroupId { get; private set; }
    public int SortID { get; private set; }
    /// <summary>
    /// Buff规则
    /// </summary>
    public cfg.FishBuffType BuffParam { get; private set; }
    public bool IsMapBuff { get; private set; }
    public int CountDown { get; private set; }
    /// <summary>
    /// Buff音效
    /// </summary>
    public string Audio { get; private set; }
    public string RemarkNode { get; private set; }
    public System.Collections.Generic.List<string> RemarkIcon { get; private set; }
    public string Title { get; private set; }
    public string Title_l10n_key { get; }
    public string Desc { get; private set; }
    public string Desc_l10n_key { get; }
    public string RemarkDesc { get; private set; }
    public string RemarkDesc_l10n_key { get; }
    /// <summary>
    /// Buff特效
    /// </summary>
    public string SceneFx { get; private set; }
    /// <summary>
    /// 黑暗遮罩(true活动相关。false不使用)
    /// </summary>
    public bool IsDarkness { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // Delegates to the nested rule; for an ExtraGold this ends at the empty base Resolve.
        BuffParam?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The nested rule is translated first, then the three texts. Each call passes the
        // translator the stored key and the current text and keeps its return. For example, key k
        // with text Gold becomes whatever translator("k", "Gold") returns.
        BuffParam?.TranslateText(translator);
        Title = translator(Title_l10n_key, Title);
        Desc = translator(Desc_l10n_key, Desc);
        RemarkDesc = translator(RemarkDesc_l10n_key, RemarkDesc);
    }

    public override string ToString()
    {
        // BuffParam is printed through its own ToString, so the nested rule appears inline; an
        // ExtraGold with Param 2 shows as "BuffParam:{ Param:2,},".
        return "{ "
        + "ID:" + ID + ","
        + "Icon:" + Icon + ","
        + "GroupId:" + GroupId + ","
        + "SortID:" + SortID + ","
        + "BuffParam:" + BuffParam + ","
        + "IsMapBuff:" + IsMapBuff + ","
        + "CountDown:" + CountDown + ","
        + "Audio:" + Audio + ","
        + "RemarkNode:" + RemarkNode + ","
        + "RemarkIcon:" + StringUtil.CollectionToString(RemarkIcon) + ","
        + "Title:" + Title + ","
        + "Desc:" + Desc + ","
        + "RemarkDesc:" + RemarkDesc + ","
        + "SceneFx:" + SceneFx + ","
        + "IsDarkness:" + IsDarkness + ","
        + "}";
    }
}
}
