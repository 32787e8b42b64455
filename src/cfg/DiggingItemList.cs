/*
 * Parses one digging item record: an ID, a polymorphic DiggingType, three resource strings and an
 * effect scale. DiggingType is built by DiggingItemProp's static dispatcher, which picks one of
 * five concrete classes from the "$type" key of the nested object. Resolve and TranslateText on
 * the record forward to that nested object. Every other field is type-checked and cast in place.
 */
namespace cfg
{
public sealed class DiggingItemList :  Bright.Config.BeanBase 
{
    public DiggingItemList(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)((System.Int32)_json["ID"]);
        // The nested value must be a JSON object, or this throws before dispatch. The object is
        // then handed whole to DeserializeDiggingItemProp, which chooses the concrete class.
        if(!_json["DiggingType"].IsObject) { throw new Bright.Serialization.SerializationException(); }  DiggingType = cfg.DiggingItemProp.DeserializeDiggingItemProp(_json["DiggingType"]);
        if(!_json["GridTemplate"].IsString) { throw new Bright.Serialization.SerializationException(); }  GridTemplate = (string)((System.String)_json["GridTemplate"]);
        if(!_json["ItemGridResource"].IsString) { throw new Bright.Serialization.SerializationException(); }  ItemGridResource = (string)((System.String)_json["ItemGridResource"]);
        if(!_json["ItemBoxResource"].IsString) { throw new Bright.Serialization.SerializationException(); }  ItemBoxResource = (string)((System.String)_json["ItemBoxResource"]);
        // ItemFxScale accepts any JSON number with no bounds, so 0 or a negative scale is kept.
        if(!_json["ItemFxScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemFxScale = (float)((System.Single)_json["ItemFxScale"]);   this.json = _json;
    }

    /// <summary>
    /// DiggingType may be passed as null here. The null-conditional calls in Resolve and
    /// TranslateText tolerate that, while the JSON path can never produce null.
    /// </summary>
    public DiggingItemList(int ID, cfg.DiggingItemProp DiggingType, string GridTemplate, string ItemGridResource, string ItemBoxResource, float ItemFxScale ) 
    {
        this.ID = ID;
        this.DiggingType = DiggingType;
        this.GridTemplate = GridTemplate;
        this.ItemGridResource = ItemGridResource;
        this.ItemBoxResource = ItemBoxResource;
        this.ItemFxScale = ItemFxScale;
    }

    public static DiggingItemList DeserializeDiggingItemList(SimpleJSON.JSONNode _json)
    {
        return new DiggingItemList(_json);
    }

    /// <summary>
    /// 对应掉落物ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 掉落物类型
    /// </summary>
    public cfg.DiggingItemProp DiggingType { get; private set; }
    /// <summary>
    /// 对应RTM方块
    /// </summary>
    public string GridTemplate { get; private set; }
    /// <summary>
    /// 方块图片路径
    /// </summary>
    public string ItemGridResource { get; private set; }
    /// <summary>
    /// 奖励物品的box图片路径
    /// </summary>
    public string ItemBoxResource { get; private set; }
    /// <summary>
    /// 掉落物缩放
    /// </summary>
    public float ItemFxScale { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = -1940133138;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // Lets the concrete item type resolve its own references, if it overrides Resolve. With a
        // null DiggingType nothing happens.
        DiggingType?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        DiggingType?.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "DiggingType:" + DiggingType + ","
        + "GridTemplate:" + GridTemplate + ","
        + "ItemGridResource:" + ItemGridResource + ","
        + "ItemBoxResource:" + ItemBoxResource + ","
        + "ItemFxScale:" + ItemFxScale + ","
        + "}";
    }
}

/// <summary>
/// Abstract base for the item types. Subclasses receive the raw node through the
/// protected-by-convention JSON constructor, and the parameterless constructor leaves json null.
/// </summary>
public abstract class DiggingItemProp : Bright.Config.BeanBase
{
    public static DiggingItemProp DeserializeDiggingItemProp(SimpleJSON.JSONNode _json)
    {
        // Dispatches on the exact, case-sensitive "$type" string. For example, "RowClear" yields a
        // cfg.RowClear, while "rowclear" or a missing key falls to default and throws.
        switch((string)_json["$type"])
        {
            case "Normal": return new cfg.Normal(_json);
            case "Resource": return new cfg.Resource(_json);
            case "RowClear": return new cfg.RowClear(_json);
            case "ColumnClear": return new cfg.ColumnClear(_json);
            case "BombClear": return new cfg.BombClear(_json);
            default: throw new Bright.Serialization.SerializationException();
        }
    }

    /// <summary>
    /// Only records the source node; reading the fields is left to each subclass constructor that
    /// chains here.
    /// </summary>
    public DiggingItemProp(SimpleJSON.JSONNode _json)
    {
        this.json = _json;
    }

    public DiggingItemProp()
    {
    }

    /// <summary>
    /// Virtual no-ops, so subclasses with nothing to resolve or translate need not override them.
    /// </summary>
    public virtual void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public virtual void TranslateText(System.Func<string, string, string> translator)
    {
    }

   public SimpleJSON.JSONNode json;

    /// <summary>
    /// Prints only "{ }", because the base has no fields of its own to show.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "}";
    }
}

}
