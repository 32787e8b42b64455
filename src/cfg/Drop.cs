/*
 * Builds a drop entry from JSON: a numeric ID, a DropType enum read from a number, and a nested
 * DropPackageList. Resolve and TranslateText pass through to the nested package when it is
 * present.
 */
namespace cfg
{
public sealed class Drop :  Bright.Config.BeanBase 
{
    public Drop(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)((System.Int32)_json["ID"]);
        // The number is converted with AsInt and cast to the enum. C# enum casts do not validate,
        // so a value that matches no DropType member is still accepted.
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (cfg.DropType)_json["Type"].AsInt;
        // DropList must be a JSON object. Its own list checks run inside DropPackageList, and any
        // failure there aborts this Drop as well.
        if(!_json["DropList"].IsObject) { throw new Bright.Serialization.SerializationException(); }  DropList = cfg.DropPackageList.DeserializeDropPackageList(_json["DropList"]);   this.json = _json;
    }

    public Drop(int ID, cfg.DropType Type, cfg.DropPackageList DropList ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.DropList = DropList;
    }

    public static Drop DeserializeDrop(SimpleJSON.JSONNode _json)
    {
        return new Drop(_json);
    }

    /// <summary>
    /// 掉落ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 掉落类型
    /// </summary>
    public cfg.DropType Type { get; private set; }
    /// <summary>
    /// 掉落包
    /// </summary>
    public cfg.DropPackageList DropList { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = 2138895;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // The null check only matters for objects built with the field-by-field constructor, since
        // the JSON path always sets DropList.
        DropList?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        DropList?.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "DropList:" + DropList + ","
        + "}";
    }
}

}
