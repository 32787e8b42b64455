/*
 * Holds one row of the rank table: a localizable title, display strings, a token id, random point
 * pools for two challenge kinds, an unlock score, a player count, a hold time in seconds and a
 * list of targets. The JSON constructor validates and converts fields in a fixed order and throws
 * SerializationException at the first mismatch. Title is read from a nested key/text object so
 * that TranslateText can later swap in a localized string. The value constructor sets fields
 * directly without any checks.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 段位配置表
/// </summary>
public sealed class RankInit : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for rows made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public RankInit(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        // Title must be an object with string members key and text. The key is kept for
        // TranslateText, and the text serves as the default title.
        if(!_json["Title"]["key"].IsString) { throw new SerializationException(); }
        Title_l10n_key = _json["Title"]["key"];
        if(!_json["Title"]["text"].IsString) { throw new SerializationException(); }
        Title = _json["Title"]["text"];
        if (!_json["SpecialShow"].IsNumber) { throw new SerializationException(); }  SpecialShow = ((int)_json["SpecialShow"]);
        if (!_json["TokenID"].IsNumber) { throw new SerializationException(); }  TokenID = ((int)_json["TokenID"]);
        // BgTitle is a plain string, not a key/text pair, so TranslateText never changes it.
        if(!_json["BgTitle"].IsString) { throw new SerializationException(); }
        BgTitle = _json["BgTitle"];
        { var __json0 = _json["PointRobbery"]; if (!__json0.IsArray) { throw new SerializationException(); } PointRobbery = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   PointRobbery.Add(__v0); }   }
        { var __json0 = _json["PointDestruction"]; if (!__json0.IsArray) { throw new SerializationException(); } PointDestruction = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   PointDestruction.Add(__v0); }   }
        if(!_json["Icon"].IsString) { throw new SerializationException(); }
        Icon = _json["Icon"];
        // UnlockPoint, PlayerCount and HoldTime are ints; HoldTime counts seconds, per its own
        // documentation.
        if (!_json["UnlockPoint"].IsNumber) { throw new SerializationException(); }  UnlockPoint = ((int)_json["UnlockPoint"]);
        if (!_json["PlayerCount"].IsNumber) { throw new SerializationException(); }  PlayerCount = ((int)_json["PlayerCount"]);
        if (!_json["HoldTime"].IsNumber) { throw new SerializationException(); }  HoldTime = ((int)_json["HoldTime"]);
        { var __json0 = _json["TargetList"]; if (!__json0.IsArray) { throw new SerializationException(); } TargetList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   TargetList.Add(__v0); }   }
        // Reached only after all four lists, PointRobbery, PointDestruction and TargetList among
        // them, have had every element checked as a number. Empty arrays give empty lists.
        this.json = _json;
    }

    /// <summary>
    /// Leaves Title_l10n_key and json null, so a later TranslateText passes a null key. The three
    /// lists are kept by reference.
    /// </summary>
    public RankInit(int ID, string Title, int SpecialShow, int TokenID, string BgTitle, System.Collections.Generic.List<int> PointRobbery, System.Collections.Generic.List<int> PointDestruction, string Icon, int UnlockPoint, int PlayerCount, int HoldTime, System.Collections.Generic.List<int> TargetList )
    {
        this.ID = ID;
        this.Title = Title;
        this.SpecialShow = SpecialShow;
        this.TokenID = TokenID;
        this.BgTitle = BgTitle;
        this.PointRobbery = PointRobbery;
        this.PointDestruction = PointDestruction;
        this.Icon = Icon;
        this.UnlockPoint = UnlockPoint;
        this.PlayerCount = PlayerCount;
        this.HoldTime = HoldTime;
        this.TargetList = TargetList;
    }

    public static RankInit DeserializeRankInit(SimpleJSON.JSONNode _json)
    {
        return new cfg.RankInit(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    public string Title { get; private set; }
    /// <summary>
    /// Get-only, so it is fixed at construction and does not change when Title is translated.
    /// </summary>
    public string Title_l10n_key { get; }
    public int SpecialShow { get; private set; }
    public int TokenID { get; private set; }
    public string BgTitle { get; private set; }
    /// <summary>
    /// 掠夺挑战随机积分池
    /// </summary>
    public System.Collections.Generic.List<int> PointRobbery { get; private set; }
    /// <summary>
    /// 毁灭挑战随机积分池
    /// </summary>
    public System.Collections.Generic.List<int> PointDestruction { get; private set; }
    /// <summary>
    /// 段位图标路径
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 达到解锁分数
    /// </summary>
    public int UnlockPoint { get; private set; }
    /// <summary>
    /// 单局参与人数
    /// </summary>
    public int PlayerCount { get; private set; }
    /// <summary>
    /// 停留时间（单位/秒）
    /// </summary>
    public int HoldTime { get; private set; }
    /// <summary>
    /// 毁灭目标
    /// </summary>
    public System.Collections.Generic.List<int> TargetList { get; private set; }
    

    public const int __ID__ = 320377724;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The result replaces Title. Because the key stays fixed, calling this twice passes the
        // already translated title as the fallback text.
        this.Title = translator(Title_l10n_key, Title);
    }

    public override string ToString()
    {
        // Title appears with its current value, translated if TranslateText has already run, and
        // its key is not printed.
        return "{ "
        + "ID:" + ID + ","
        + "Title:" + Title + ","
        + "SpecialShow:" + SpecialShow + ","
        + "TokenID:" + TokenID + ","
        + "BgTitle:" + BgTitle + ","
        + "PointRobbery:" + Bright.Common.StringUtil.CollectionToString(PointRobbery) + ","
        + "PointDestruction:" + Bright.Common.StringUtil.CollectionToString(PointDestruction) + ","
        + "Icon:" + Icon + ","
        + "UnlockPoint:" + UnlockPoint + ","
        + "PlayerCount:" + PlayerCount + ","
        + "HoldTime:" + HoldTime + ","
        + "TargetList:" + Bright.Common.StringUtil.CollectionToString(TargetList) + ","
        + "}";
    }
}

}
