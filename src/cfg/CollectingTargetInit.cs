/*
 * Holds one row of collecting-target setup: a task ID, a localized title, token, pack and
 * probability numbers, a nested extra-drop bean, a list of integer targets and several asset name
 * strings. An instance comes either from a JSON node, through DeserializeCollectingTargetInit or
 * the JSON constructor, or from the argument constructor. The JSON constructor checks each value's
 * JSON kind and throws SerializationException at the first mismatch. After loading, Resolve passes
 * the table dictionary down to the drop bean. TranslateText swaps the title for a translated
 * string and forwards the translator to the drop bean.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



public sealed partial class CollectingTargetInit :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads fields in a fixed order, and the first value of the wrong JSON kind throws a
    /// SerializationException with no message, so no half-built instance reaches the caller.
    /// TargetList is filled by walking the array's children in order into a list pre-sized to the
    /// array's count. An empty array gives an empty list, and any non-numeric element throws.
    /// </summary>
    public CollectingTargetInit(JSONNode _json) 
    {
        // The int cast goes through SimpleJSON's numeric conversion, which truncates toward zero,
        // so a stored 12.9 becomes 12.
        if(!_json["TaskID"].IsNumber) { throw new SerializationException(); } TaskID = (int)_json["TaskID"];
        // Title is an object holding both a key and a text. The key is kept apart so that
        // TranslateText can look up a replacement, while Title starts out as the text.
        if(!_json["Title"]["key"].IsString) { throw new SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"];
        if(!_json["Title"]["text"].IsString) { throw new SerializationException(); } Title = (string)_json["Title"]["text"];
        if(!_json["TokenID"].IsNumber) { throw new SerializationException(); } TokenID = (int)_json["TokenID"];
        if(!_json["TriggerPackID"].IsNumber) { throw new SerializationException(); } TriggerPackID = (int)_json["TriggerPackID"];
        // Checked only for being a number, with no range check, then narrowed from the JSON double
        // to float.
        if(!_json["BasicProb"].IsNumber) { throw new SerializationException(); } BasicProb = (float)_json["BasicProb"];
        if(!_json["DownloadPkg"].IsString) { throw new SerializationException(); } DownloadPkg = (string)_json["DownloadPkg"];
        // The drop bean is built by its own deserializer from the nested object, and anything it
        // throws passes out of this constructor.
        if(!_json["FishingExtraDrop"].IsObject) { throw new SerializationException(); } FishingExtraDrop = EventTargetExtraDrop.DeserializeEventTargetExtraDrop(_json["FishingExtraDrop"]);
        {if(!_json["TargetList"].IsArray) { throw new SerializationException(); } JSONArray __json0 = (JSONArray)_json["TargetList"]; TargetList = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;     TargetList.Add(__v0); }   }
        if(!_json["BgRewardAdd"].IsString) { throw new SerializationException(); } BgRewardAdd = (string)_json["BgRewardAdd"];
        if(!_json["BuffIcon"].IsString) { throw new SerializationException(); } BuffIcon = (string)_json["BuffIcon"];
        if(!_json["BgTitle"].IsString) { throw new SerializationException(); } BgTitle = (string)_json["BgTitle"];
        if(!_json["BgDescPrefab"].IsString) { throw new SerializationException(); } BgDescPrefab = (string)_json["BgDescPrefab"];
        if(!_json["GiftPrefab"].IsString) { throw new SerializationException(); } GiftPrefab = (string)_json["GiftPrefab"];
          // Assigned only after every field has passed its check, so json is set only on a fully
          // read instance.
          json = _json;
    }

    /// <summary>
    /// Builds an instance straight from values, with no checks at all. The list reference is stored
    /// as passed and json is left null.
    /// </summary>
    public CollectingTargetInit(int TaskID, string Title, int TokenID, int TriggerPackID, float BasicProb, string DownloadPkg, cfg.EventTargetExtraDrop FishingExtraDrop, System.Collections.Generic.List<int> TargetList, string BgRewardAdd, string BuffIcon, string BgTitle, string BgDescPrefab, string GiftPrefab ) 
    {
        this.TaskID = TaskID;
        this.Title = Title;
        this.TokenID = TokenID;
        this.TriggerPackID = TriggerPackID;
        this.BasicProb = BasicProb;
        this.DownloadPkg = DownloadPkg;
        this.FishingExtraDrop = FishingExtraDrop;
        this.TargetList = TargetList;
        this.BgRewardAdd = BgRewardAdd;
        this.BuffIcon = BuffIcon;
        this.BgTitle = BgTitle;
        this.BgDescPrefab = BgDescPrefab;
        this.GiftPrefab = GiftPrefab;
    }

    /// <summary>
    /// Static entry point that only calls the JSON constructor, so the same checks and exceptions
    /// apply.
    /// </summary>
    public static CollectingTargetInit DeserializeCollectingTargetInit(JSONNode _json)
    {
        return new cfg.CollectingTargetInit(_json);
    }

    /// <summary>
    /// 收集目标内容配置表，
    /// </summary>
    public int TaskID { get; private set; }

    /// <summary>
    /// 标题，
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// Get-only, so it keeps the key read by the JSON constructor even after TranslateText rewrites
    /// Title.
    /// </summary>
    public string Title_l10n_key { get; }

    /// <summary>
    /// 开启的令牌类型ID，
    /// </summary>
    public int TokenID { get; private set; }

    /// <summary>
    /// 弹出的礼包ID,
    /// </summary>
    public int TriggerPackID { get; private set; }

    /// <summary>
    /// 触发概率，
    /// </summary>
    public float BasicProb { get; private set; }

    /// <summary>
    /// 活动包，
    /// </summary>
    public string DownloadPkg { get; private set; }

    /// <summary>
    /// 钓中后暴鱼的加成，
    /// </summary>
    public cfg.EventTargetExtraDrop FishingExtraDrop { get; private set; }

    /// <summary>
    /// 需要搜集的鱼种类，
    /// </summary>

    public System.Collections.Generic.List<int> TargetList { get; private set; }

    /// <summary>
    /// 排行榜取回方式，
    /// </summary>
    public string BgRewardAdd { get; private set; }

    /// <summary>
    /// buff图标命名，
    /// </summary>
    public string BuffIcon { get; private set; }

    /// <summary>
    /// 背包页面标题，
    /// </summary>
    public string BgTitle { get; private set; }

    /// <summary>
    /// 背包描述预制体，
    /// </summary>
    public string BgDescPrefab { get; private set; }

    /// <summary>
    /// 领奖面板预制体.
    /// </summary>
    public string GiftPrefab { get; private set; }
    
    /// <summary>
    /// Public field holding the node this instance was read from; it is null for instances built by
    /// the argument constructor.
    /// </summary>
    public JSONNode json;

    /// <summary>
    /// Fixed type number returned by GetTypeId, which lets callers tell bean types apart.
    /// </summary>
    public const int __ID__ = 1983587065;

    public override int GetTypeId() => __ID__;

    public  void Resolve(Dictionary<string, object> _tables)
    {
        // Null-conditional, so an instance built with a null drop bean skips this step. This class
        // has no references of its own to resolve.
        this.FishingExtraDrop?.Resolve(_tables);
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator gets the key first and the current title second, and its result replaces
        // Title. A second call therefore passes the already translated text in as the second
        // argument.
        Title = translator(Title_l10n_key, Title);
        this.FishingExtraDrop?.TranslateText(translator);
    }

    /// <summary>
    /// Joins every field as name:value pairs inside braces. A null string or drop bean adds nothing
    /// after its label, and TargetList is formatted by the shared collection helper.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "TaskID:" + TaskID + ","
        + "Title:" + Title + ","
        + "TokenID:" + TokenID + ","
        + "TriggerPackID:" + TriggerPackID + ","
        + "BasicProb:" + BasicProb + ","
        + "DownloadPkg:" + DownloadPkg + ","
        + "FishingExtraDrop:" + FishingExtraDrop + ","
        + "TargetList:" + Bright.Common.StringUtil.CollectionToString(TargetList) + ","
        + "BgRewardAdd:" + BgRewardAdd + ","
        + "BuffIcon:" + BuffIcon + ","
        + "BgTitle:" + BgTitle + ","
        + "BgDescPrefab:" + BgDescPrefab + ","
        + "GiftPrefab:" + GiftPrefab + ","
        + "}";
    }
}

}
