/*
 * Holds one entry of the PVP store table: an item id and count, a point token id and count, an
 * icon, a special-store root string and a store type. The JSON constructor reads fields in a fixed
 * order, checking numbers with IsNumber and strings with IsString, and throws
 * SerializationException at the first mismatch. The value constructor skips all checks. Neither
 * Resolve nor TranslateText changes anything, so an entry is complete as soon as it is
 * constructed.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// pvp商店，所有规则控制
/// </summary>
public sealed class PvpStore : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this entry was parsed from; it stays null for entries made with the value
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public PvpStore(SimpleJSON.JSONNode _json)
    {
        if (!_json["Id"].IsNumber) { throw new SerializationException(); }  Id = ((int)_json["Id"]);
        if (!_json["CellId"].IsNumber) { throw new SerializationException(); }  CellId = ((int)_json["CellId"]);
        // ItemNumber and TokenNumber are plain ints; nothing here checks that either one is
        // positive.
        if (!_json["ItemId"].IsNumber) { throw new SerializationException(); }  ItemId = ((int)_json["ItemId"]);
        if (!_json["ItemNumber"].IsNumber) { throw new SerializationException(); }  ItemNumber = ((int)_json["ItemNumber"]);
        if (!_json["TokenId"].IsNumber) { throw new SerializationException(); }  TokenId = ((int)_json["TokenId"]);
        if (!_json["TokenNumber"].IsNumber) { throw new SerializationException(); }  TokenNumber = ((int)_json["TokenNumber"]);
        // Icon and SpecialRoot must be JSON strings; a value of any other JSON type is rejected
        // rather than converted.
        if(!_json["Icon"].IsString) { throw new SerializationException(); }
        Icon = _json["Icon"];
        if(!_json["SpecialRoot"].IsString) { throw new SerializationException(); }
        SpecialRoot = _json["SpecialRoot"];
        if (!_json["Type"].IsNumber) { throw new SerializationException(); }  Type = ((int)_json["Type"]);
        this.json = _json;
    }

    /// <summary>
    /// No validation runs here, so Icon and SpecialRoot may be null, and json stays null.
    /// </summary>
    public PvpStore(int Id, int CellId, int ItemId, int ItemNumber, int TokenId, int TokenNumber, string Icon, string SpecialRoot, int Type )
    {
        this.Id = Id;
        this.CellId = CellId;
        this.ItemId = ItemId;
        this.ItemNumber = ItemNumber;
        this.TokenId = TokenId;
        this.TokenNumber = TokenNumber;
        this.Icon = Icon;
        this.SpecialRoot = SpecialRoot;
        this.Type = Type;
    }

    public static PvpStore DeserializePvpStore(SimpleJSON.JSONNode _json)
    {
        return new cfg.PvpStore(_json);
    }

    public int Id { get; private set; }
    /// <summary>
    /// 格子id，预设
    /// </summary>
    public int CellId { get; private set; }
    /// <summary>
    /// 道具id
    /// </summary>
    public int ItemId { get; private set; }
    /// <summary>
    /// 道具数量
    /// </summary>
    public int ItemNumber { get; private set; }
    /// <summary>
    /// 积分道具id
    /// </summary>
    public int TokenId { get; private set; }
    /// <summary>
    /// 扣除积分个数
    /// </summary>
    public int TokenNumber { get; private set; }
    /// <summary>
    /// 图片url
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 特化商店
    /// </summary>
    public string SpecialRoot { get; private set; }
    /// <summary>
    /// 商店类型（特化商店、通用商店）
    /// </summary>
    public int Type { get; private set; }
    

    public const int __ID__ = -1671158793;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// There are no cross-table references to link, and _tables is not read.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// No field is localized, so the translator is never called.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Strings are concatenated as they are, so a null Icon or SpecialRoot prints as nothing
        // between the colon and the comma, for example "Icon:,".
        return "{ "
        + "Id:" + Id + ","
        + "CellId:" + CellId + ","
        + "ItemId:" + ItemId + ","
        + "ItemNumber:" + ItemNumber + ","
        + "TokenId:" + TokenId + ","
        + "TokenNumber:" + TokenNumber + ","
        + "Icon:" + Icon + ","
        + "SpecialRoot:" + SpecialRoot + ","
        + "Type:" + Type + ","
        + "}";
    }
}

}
