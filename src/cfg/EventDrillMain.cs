/*
 * Holds the base data of one drilling event: its id, the names of its main, info and two pack
 * panels and its icon, two pack ids, a linked item id and a list of tunnel ids. The JSON
 * constructor validates the ten entries in order and stops with a SerializationException at the
 * first one of the wrong type. All ids stay plain integers because Resolve does nothing, so the
 * caller has to look up the TunnelList entries.
 */
namespace cfg
{
/// <summary>
/// 钻地的主体记录活动本身的基础数据
/// </summary>
public sealed class EventDrillMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// PackId and PackId2 are read as separate numbers. TunnelList must be an array of numbers,
    /// keeps the JSON order, and is empty if the array is empty.
    /// </summary>
    public EventDrillMain(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = (string)_json["UIPanel"]; }
        { if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"]; }
        { if(!_json["ChainPackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  ChainPackPanel = (string)_json["ChainPackPanel"]; }
        { if(!_json["PackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  PackPanel = (string)_json["PackPanel"]; }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"]; }
        { if(!_json["PackId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId = (int)_json["PackId"]; }
        { if(!_json["PackId2"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId2 = (int)_json["PackId2"]; }
        { if(!_json["ItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemId = (int)_json["ItemId"]; }
        { if(!_json["TunnelList"].IsArray) { throw new Bright.Serialization.SerializationException(); }  TunnelList = new System.Collections.Generic.List<int>(_json["TunnelList"].Count); foreach(SimpleJSON.JSONNode __e in _json["TunnelList"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  TunnelList.Add(__v); }   }
        // Set only after all ten fields parsed.
        this.json = _json;
    }

    /// <summary>
    /// TunnelList is kept by reference, not copied; json stays null.
    /// </summary>
    public EventDrillMain(int ID, string UIPanel, string InfoPanel, string ChainPackPanel, string PackPanel, string Icon, int PackId, int PackId2, int ItemId, System.Collections.Generic.List<int> TunnelList )
    {
        this.ID = ID;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.ChainPackPanel = ChainPackPanel;
        this.PackPanel = PackPanel;
        this.Icon = Icon;
        this.PackId = PackId;
        this.PackId2 = PackId2;
        this.ItemId = ItemId;
        this.TunnelList = TunnelList;
    }

    public static EventDrillMain DeserializeEventDrillMain(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventDrillMain(_json);
    }

    /// <summary>
    /// The raw source node. It is null when the object came from the field constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// event ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// UI预制体名
    /// </summary>
    public string UIPanel { get; private set; }
    /// <summary>
    /// 介绍预制体名
    /// </summary>
    public string InfoPanel { get; private set; }
    /// <summary>
    /// 链式礼包弹窗预制体名
    /// </summary>
    public string ChainPackPanel { get; private set; }
    /// <summary>
    /// 单次礼包弹窗预制体名
    /// </summary>
    public string PackPanel { get; private set; }
    /// <summary>
    /// 左上角图标名称
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 链式礼包
    /// </summary>
    public int PackId { get; private set; }
    /// <summary>
    /// 单次礼包
    /// </summary>
    public int PackId2 { get; private set; }
    /// <summary>
    /// 关联钻地的物品
    /// </summary>
    public int ItemId { get; private set; }
    /// <summary>
    /// 现有的建筑id配置
    /// </summary>
    public System.Collections.Generic.List<int> TunnelList { get; private set; }

    public const int __ID__ = -1693306022;
    /// <summary>
    /// Returns the class's own constant.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Nothing is resolved; PackId, PackId2, ItemId and TunnelList stay raw integers.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// None of the panel or icon names is localized, so this leaves the object unchanged.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // An empty TunnelList still prints its label: "TunnelList:", then the CollectionToString
        // text of the empty list, then a comma.
        return "{ "
        + "ID:" + ID + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "ChainPackPanel:" + ChainPackPanel + ","
        + "PackPanel:" + PackPanel + ","
        + "Icon:" + Icon + ","
        + "PackId:" + PackId + ","
        + "PackId2:" + PackId2 + ","
        + "ItemId:" + ItemId + ","
        + "TunnelList:" + Bright.Common.StringUtil.CollectionToString(TunnelList) + ","
        + "}";
    }
}
}
