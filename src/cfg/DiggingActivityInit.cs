/*
 * Turns one JSON object into an immutable settings record for a digging activity. The record holds
 * resource tags, a stage order list, a token id, background, audio and icon names, shovel and grid
 * effect names, four animation durations and a list of box names. The JSON constructor checks
 * every field's JSON type before converting it and throws at the first mismatch. The
 * field-by-field constructor builds the same record from values already in hand. Resolve and
 * TranslateText have nothing to do, because no field refers to another table or holds text to
 * translate.
 */
namespace cfg
{
/// <summary>
/// Sealed, so nothing can extend it. Properties have private setters, so after construction only
/// code inside this class can change them.
/// </summary>
public sealed class DiggingActivityInit :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Fields are read in the order they appear. The first absent or wrongly typed field throws, so
    /// a half-filled instance never reaches the caller.
    /// </summary>
    public DiggingActivityInit(SimpleJSON.JSONNode _json)
    {
        // Each scalar field follows one pattern: check the node's JSON kind, then cast. A string
        // such as "5" fails IsNumber and throws rather than being parsed.
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)((System.Int32)_json["ID"]);
        if(!_json["ResourceTopic"].IsString) { throw new Bright.Serialization.SerializationException(); }  ResourceTopic = (string)((System.String)_json["ResourceTopic"]);
        { var __json0 = _json["DownloadLabel"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DownloadLabel = new System.Collections.Generic.List<System.String>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.String __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)((System.String)__e0);  DownloadLabel.Add(__v0); }   }
        { var __json0 = _json["StageList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } StageList = new System.Collections.Generic.List<System.Int32>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Int32 __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Int32)((System.Int32)__e0);  StageList.Add(__v0); }   }
        // DownloadLabel and StageList, parsed just above, must be JSON arrays. Each list is
        // created with the array's element count as its capacity. Every element is checked before
        // it is added, so one non-string label or non-number stage aborts the whole record. An
        // empty array gives an empty list, never null.
        if(!_json["TokenID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TokenID = (int)((System.Int32)_json["TokenID"]);
        if(!_json["Bg"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bg = (string)((System.String)_json["Bg"]);
        if(!_json["Bgm"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bgm = (string)((System.String)_json["Bgm"]);
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)((System.String)_json["Icon"]);
        if(!_json["IconInfo"].IsString) { throw new Bright.Serialization.SerializationException(); }  IconInfo = (string)((System.String)_json["IconInfo"]);
        if(!_json["Shovel"].IsString) { throw new Bright.Serialization.SerializationException(); }  Shovel = (string)((System.String)_json["Shovel"]);
        if(!_json["DiggingShovelFxDg"].IsString) { throw new Bright.Serialization.SerializationException(); }  DiggingShovelFxDg = (string)((System.String)_json["DiggingShovelFxDg"]);
        if(!_json["DiggingShovelFxDh"].IsString) { throw new Bright.Serialization.SerializationException(); }  DiggingShovelFxDh = (string)((System.String)_json["DiggingShovelFxDh"]);
        // The four animation times accept any JSON number, so an integer 2 becomes 2f. No range is
        // enforced, so zero or negative values pass through unchanged.
        if(!_json["SpecBombAniTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpecBombAniTime = (float)((System.Single)_json["SpecBombAniTime"]);
        if(!_json["SpecRowColAniTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpecRowColAniTime = (float)((System.Single)_json["SpecRowColAniTime"]);
        if(!_json["BombBlockAniTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BombBlockAniTime = (float)((System.Single)_json["BombBlockAniTime"]);
        if(!_json["ClearBlockAniTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClearBlockAniTime = (float)((System.Single)_json["ClearBlockAniTime"]);
        { var __json0 = _json["DiggingBoxList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DiggingBoxList = new System.Collections.Generic.List<System.String>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.String __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)((System.String)__e0);  DiggingBoxList.Add(__v0); }   }
        // DiggingBoxList, just above, follows the same array rule as the other lists: it must be
        // an array of strings, and a single bad element throws.
        if(!_json["DiggingGridFxDg"].IsString) { throw new Bright.Serialization.SerializationException(); }  DiggingGridFxDg = (string)((System.String)_json["DiggingGridFxDg"]);
        if(!_json["DiggingGridFxDh"].IsString) { throw new Bright.Serialization.SerializationException(); }  DiggingGridFxDh = (string)((System.String)_json["DiggingGridFxDh"]);
        // The source node is stored only after every field has passed its check.
        if(!_json["DiggingGridFxDs"].IsString) { throw new Bright.Serialization.SerializationException(); }  DiggingGridFxDs = (string)((System.String)_json["DiggingGridFxDs"]);   this.json = _json;
    }

    /// <summary>
    /// Assigns each argument as given with no checks. The lists are stored as the same references
    /// the caller passed, and json stays null for objects built this way.
    /// </summary>
    public DiggingActivityInit(int ID, string ResourceTopic, System.Collections.Generic.List<string> DownloadLabel, System.Collections.Generic.List<int> StageList, int TokenID, string Bg, string Bgm, string Icon, string IconInfo, string Shovel, string DiggingShovelFxDg, string DiggingShovelFxDh, float SpecBombAniTime, float SpecRowColAniTime, float BombBlockAniTime, float ClearBlockAniTime, System.Collections.Generic.List<string> DiggingBoxList, string DiggingGridFxDg, string DiggingGridFxDh, string DiggingGridFxDs ) 
    {
        this.ID = ID;
        this.ResourceTopic = ResourceTopic;
        this.DownloadLabel = DownloadLabel;
        this.StageList = StageList;
        this.TokenID = TokenID;
        this.Bg = Bg;
        this.Bgm = Bgm;
        this.Icon = Icon;
        this.IconInfo = IconInfo;
        this.Shovel = Shovel;
        this.DiggingShovelFxDg = DiggingShovelFxDg;
        this.DiggingShovelFxDh = DiggingShovelFxDh;
        this.SpecBombAniTime = SpecBombAniTime;
        this.SpecRowColAniTime = SpecRowColAniTime;
        this.BombBlockAniTime = BombBlockAniTime;
        this.ClearBlockAniTime = ClearBlockAniTime;
        this.DiggingBoxList = DiggingBoxList;
        this.DiggingGridFxDg = DiggingGridFxDg;
        this.DiggingGridFxDh = DiggingGridFxDh;
        this.DiggingGridFxDs = DiggingGridFxDs;
    }

    /// <summary>
    /// Thin factory over the JSON constructor. Any SerializationException from the field checks
    /// reaches the caller unchanged.
    /// </summary>
    public static DiggingActivityInit DeserializeDiggingActivityInit(SimpleJSON.JSONNode _json)
    {
        return new DiggingActivityInit(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 资源分组标签
    /// </summary>
    public string ResourceTopic { get; private set; }
    /// <summary>
    /// 资源打包标签
    /// </summary>
    public System.Collections.Generic.List<string> DownloadLabel { get; private set; }
    /// <summary>
    /// 关卡顺序
    /// </summary>
    public System.Collections.Generic.List<int> StageList { get; private set; }
    public int TokenID { get; private set; }
    /// <summary>
    /// 背景图
    /// </summary>
    public string Bg { get; private set; }
    /// <summary>
    /// 背景音乐
    /// </summary>
    public string Bgm { get; private set; }
    /// <summary>
    /// 宝箱图
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 更多奖励图
    /// </summary>
    public string IconInfo { get; private set; }
    /// <summary>
    /// 铲子工具图
    /// </summary>
    public string Shovel { get; private set; }
    /// <summary>
    /// 铲子UI粒子特效
    /// </summary>
    public string DiggingShovelFxDg { get; private set; }
    /// <summary>
    /// 铲子UI粒子特效
    /// </summary>
    public string DiggingShovelFxDh { get; private set; }
    public float SpecBombAniTime { get; private set; }
    public float SpecRowColAniTime { get; private set; }
    public float BombBlockAniTime { get; private set; }
    public float ClearBlockAniTime { get; private set; }
    /// <summary>
    /// 物品盒子
    /// </summary>
    public System.Collections.Generic.List<string> DiggingBoxList { get; private set; }
    /// <summary>
    /// 方块粒子特效
    /// </summary>
    public string DiggingGridFxDg { get; private set; }
    /// <summary>
    /// 方块粒子特效
    /// </summary>
    public string DiggingGridFxDh { get; private set; }
    /// <summary>
    /// 方块粒子特效
    /// </summary>
    public string DiggingGridFxDs { get; private set; }
   /// <summary>
   /// Public, writable field holding the node the record was parsed from. It is null when the
   /// field-by-field constructor was used.
   /// </summary>
   public SimpleJSON.JSONNode json;

    /// <summary>
    /// Fixed type identifier that GetTypeId returns for every instance of this class.
    /// </summary>
    public const int __ID__ = -1057021220;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Intentionally empty: no field refers to rows in other tables.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Intentionally empty: no field is passed to the translator.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Joins "name:value," pairs in declaration order, leaving a comma before the closing brace.
    /// Lists are rendered through CollectionToString. Floats use the current culture, so 0.5 may
    /// print as "0,5".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "ResourceTopic:" + ResourceTopic + ","
        + "DownloadLabel:" + Bright.Common.StringUtil.CollectionToString(DownloadLabel) + ","
        + "StageList:" + Bright.Common.StringUtil.CollectionToString(StageList) + ","
        + "TokenID:" + TokenID + ","
        + "Bg:" + Bg + ","
        + "Bgm:" + Bgm + ","
        + "Icon:" + Icon + ","
        + "IconInfo:" + IconInfo + ","
        + "Shovel:" + Shovel + ","
        + "DiggingShovelFxDg:" + DiggingShovelFxDg + ","
        + "DiggingShovelFxDh:" + DiggingShovelFxDh + ","
        + "SpecBombAniTime:" + SpecBombAniTime + ","
        + "SpecRowColAniTime:" + SpecRowColAniTime + ","
        + "BombBlockAniTime:" + BombBlockAniTime + ","
        + "ClearBlockAniTime:" + ClearBlockAniTime + ","
        + "DiggingBoxList:" + Bright.Common.StringUtil.CollectionToString(DiggingBoxList) + ","
        + "DiggingGridFxDg:" + DiggingGridFxDg + ","
        + "DiggingGridFxDh:" + DiggingGridFxDh + ","
        + "DiggingGridFxDs:" + DiggingGridFxDs + ","
        + "}";
    }
}

}
