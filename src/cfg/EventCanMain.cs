/*
 * Describes one can-smashing event: its id, the names of its UI and info prefabs and icons, its
 * addressable group names, atlas and music, a linked item id, three lists of related ids and a
 * maximum count. The JSONNode constructor validates and copies all thirteen fields from one JSON
 * object and throws on the first mismatch. The field constructor takes the values directly. The id
 * lists are not resolved here, so code reading CanReward, GemReward or CanRange must look those
 * ids up in their own tables.
 */
namespace cfg
{
/// <summary>
/// 砸罐子主体
/// </summary>
public sealed class EventCanMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// A field of the wrong JSON type aborts construction with a SerializationException: a string
    /// field that is not a string, a number field that is not a number, or a list that is not an
    /// array. Each list gets its capacity preset to the array's Count and each element is checked
    /// separately. One bad element, such as a string inside CanReward, throws and discards the
    /// whole row. An empty array gives an empty list.
    /// </summary>
    public EventCanMain(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = (string)_json["UIPanel"]; }
        { if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"]; }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"]; }
        { if(!_json["Addressable"].IsArray) { throw new Bright.Serialization.SerializationException(); }  Addressable = new System.Collections.Generic.List<string>(_json["Addressable"].Count); foreach(SimpleJSON.JSONNode __e in _json["Addressable"].Children) { string __v;  if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  __v = (string)__e;  Addressable.Add(__v); }   }
        { if(!_json["Atlas"].IsString) { throw new Bright.Serialization.SerializationException(); }  Atlas = (string)_json["Atlas"]; }
        { if(!_json["Bgm"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bgm = (string)_json["Bgm"]; }
        { if(!_json["PackIcon"].IsString) { throw new Bright.Serialization.SerializationException(); }  PackIcon = (string)_json["PackIcon"]; }
        { if(!_json["ItemCan"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemCan = (int)_json["ItemCan"]; }
        { if(!_json["CanReward"].IsArray) { throw new Bright.Serialization.SerializationException(); }  CanReward = new System.Collections.Generic.List<int>(_json["CanReward"].Count); foreach(SimpleJSON.JSONNode __e in _json["CanReward"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  CanReward.Add(__v); }   }
        { if(!_json["GemReward"].IsArray) { throw new Bright.Serialization.SerializationException(); }  GemReward = new System.Collections.Generic.List<int>(_json["GemReward"].Count); foreach(SimpleJSON.JSONNode __e in _json["GemReward"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  GemReward.Add(__v); }   }
        { if(!_json["CanRange"].IsArray) { throw new Bright.Serialization.SerializationException(); }  CanRange = new System.Collections.Generic.List<int>(_json["CanRange"].Count); foreach(SimpleJSON.JSONNode __e in _json["CanRange"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  CanRange.Add(__v); }   }
        { if(!_json["CanMax"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CanMax = (int)_json["CanMax"]; }
        // Assigned only once all thirteen fields have parsed, so a failing row never keeps a
        // partial node.
        this.json = _json;
    }

    /// <summary>
    /// Stores the given lists by reference without copying them, so later changes to those lists
    /// show through this object. json is not set and stays null.
    /// </summary>
    public EventCanMain(int ID, string UIPanel, string InfoPanel, string Icon, System.Collections.Generic.List<string> Addressable, string Atlas, string Bgm, string PackIcon, int ItemCan, System.Collections.Generic.List<int> CanReward, System.Collections.Generic.List<int> GemReward, System.Collections.Generic.List<int> CanRange, int CanMax )
    {
        this.ID = ID;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.Icon = Icon;
        this.Addressable = Addressable;
        this.Atlas = Atlas;
        this.Bgm = Bgm;
        this.PackIcon = PackIcon;
        this.ItemCan = ItemCan;
        this.CanReward = CanReward;
        this.GemReward = GemReward;
        this.CanRange = CanRange;
        this.CanMax = CanMax;
    }

    public static EventCanMain DeserializeEventCanMain(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCanMain(_json);
    }

    /// <summary>
    /// The raw source node, kept exactly as passed in. It is null for objects built by the field
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// event ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// ui预制体名
    /// </summary>
    public string UIPanel { get; private set; }
    /// <summary>
    /// 介绍预制体名
    /// </summary>
    public string InfoPanel { get; private set; }
    /// <summary>
    /// 左上角图标名称
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// Addressable组名
    /// </summary>
    public System.Collections.Generic.List<string> Addressable { get; private set; }
    /// <summary>
    /// Atlas组名
    /// </summary>
    public string Atlas { get; private set; }
    /// <summary>
    /// Read as a JSON string like the other names. An empty string passes the check.
    /// </summary>
    public string Bgm { get; private set; }
    public string PackIcon { get; private set; }
    /// <summary>
    /// 关联砸罐子的物品
    /// </summary>
    public int ItemCan { get; private set; }
    /// <summary>
    /// 领取奖励相关id
    /// </summary>
    public System.Collections.Generic.List<int> CanReward { get; private set; }
    /// <summary>
    /// 储蓄罐相关id
    /// </summary>
    public System.Collections.Generic.List<int> GemReward { get; private set; }
    /// <summary>
    /// 掉落区间
    /// </summary>
    public System.Collections.Generic.List<int> CanRange { get; private set; }
    /// <summary>
    /// 砸罐子最大数量
    /// </summary>
    public int CanMax { get; private set; }
    public const int __ID__ = 1622133199;

    /// <summary>
    /// Returns this class's own constant, which differs from the ones used by the other beans
    /// shown.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: ItemCan and the ids in CanReward, GemReward and CanRange stay integers and are never
    /// turned into references to other rows.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// No field here carries a localization key, so there is nothing to translate.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists are rendered through CollectionToString. A null string field prints as nothing,
        // because string concatenation treats null as empty. Each entry, the last one included,
        // ends with a comma.
        return "{ "
        + "ID:" + ID + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "Icon:" + Icon + ","
        + "Addressable:" + Bright.Common.StringUtil.CollectionToString(Addressable) + ","
        + "Atlas:" + Atlas + ","
        + "Bgm:" + Bgm + ","
        + "PackIcon:" + PackIcon + ","
        + "ItemCan:" + ItemCan + ","
        + "CanReward:" + Bright.Common.StringUtil.CollectionToString(CanReward) + ","
        + "GemReward:" + Bright.Common.StringUtil.CollectionToString(GemReward) + ","
        + "CanRange:" + Bright.Common.StringUtil.CollectionToString(CanRange) + ","
        + "CanMax:" + CanMax + ","
        + "}";
    }
}
}
