/*
 * Holds the base data of one drilling tunnel: its number, a required item count, a model name, a
 * task id, a fixed gem drop, two lists for drop counts and drop weights, a drop item id and a list
 * of fixed drop positions. The JSON constructor checks the nine entries in order and throws a
 * SerializationException at the first one of the wrong type. Nothing here draws from the count and
 * weight lists, so any weighted pick happens in the code that reads them.
 */
namespace cfg
{
/// <summary>
/// 钻地的存储隧道记录隧道本身的基础数据
/// </summary>
public sealed class EventDrillTunnel :  Bright.Config.BeanBase 
{
    /// <summary>
    /// TaskList must be a single JSON number, not an array. The three lists must be arrays of
    /// numbers and are read element by element, throwing at the first element that is not a number.
    /// Nothing checks that DropCountList and DropWeightList have equal length or that any weight is
    /// positive, so code that pairs them has to check this itself.
    /// </summary>
    public EventDrillTunnel(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Tunnel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Tunnel = (int)_json["Tunnel"]; }
        { if(!_json["ItemRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemRequired = (int)_json["ItemRequired"]; }
        { if(!_json["Resource"].IsString) { throw new Bright.Serialization.SerializationException(); }  Resource = (string)_json["Resource"]; }
        { if(!_json["TaskList"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskList = (int)_json["TaskList"]; }
        { if(!_json["DropGem"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropGem = (int)_json["DropGem"]; }
        { if(!_json["DropCountList"].IsArray) { throw new Bright.Serialization.SerializationException(); }  DropCountList = new System.Collections.Generic.List<int>(_json["DropCountList"].Count); foreach(SimpleJSON.JSONNode __e in _json["DropCountList"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  DropCountList.Add(__v); }   }
        { if(!_json["DropWeightList"].IsArray) { throw new Bright.Serialization.SerializationException(); }  DropWeightList = new System.Collections.Generic.List<int>(_json["DropWeightList"].Count); foreach(SimpleJSON.JSONNode __e in _json["DropWeightList"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  DropWeightList.Add(__v); }   }
        { if(!_json["DropItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropItemId = (int)_json["DropItemId"]; }
        { if(!_json["FixDropId"].IsArray) { throw new Bright.Serialization.SerializationException(); }  FixDropId = new System.Collections.Generic.List<int>(_json["FixDropId"].Count); foreach(SimpleJSON.JSONNode __e in _json["FixDropId"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  FixDropId.Add(__v); }   }
        // Stored only after every entry has parsed.
        this.json = _json;
    }

    /// <summary>
    /// All three lists are stored by reference and json stays null.
    /// </summary>
    public EventDrillTunnel(int Tunnel, int ItemRequired, string Resource, int TaskList, int DropGem, System.Collections.Generic.List<int> DropCountList, System.Collections.Generic.List<int> DropWeightList, int DropItemId, System.Collections.Generic.List<int> FixDropId )
    {
        this.Tunnel = Tunnel;
        this.ItemRequired = ItemRequired;
        this.Resource = Resource;
        this.TaskList = TaskList;
        this.DropGem = DropGem;
        this.DropCountList = DropCountList;
        this.DropWeightList = DropWeightList;
        this.DropItemId = DropItemId;
        this.FixDropId = FixDropId;
    }

    public static EventDrillTunnel DeserializeEventDrillTunnel(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventDrillTunnel(_json);
    }

    /// <summary>
    /// The raw source node, or null for objects built from values.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// 隧道建筑编号
    /// </summary>
    public int Tunnel { get; private set; }
    /// <summary>
    /// 建筑花费物品数量
    /// </summary>
    public int ItemRequired { get; private set; }
    /// <summary>
    /// 隧道建筑模型
    /// </summary>
    public string Resource { get; private set; }
    /// <summary>
    /// 对应可完成的任务ID
    /// </summary>
    public int TaskList { get; private set; }
    /// <summary>
    /// 固定掉落宝石数量
    /// </summary>
    public int DropGem { get; private set; }
    /// <summary>
    /// 可交付次数，随机掉落，概率对应权重表
    /// </summary>
    public System.Collections.Generic.List<int> DropCountList { get; private set; }
    /// <summary>
    /// 掉落次数相关权重
    /// </summary>
    public System.Collections.Generic.List<int> DropWeightList { get; private set; }
    /// <summary>
    /// 关联物品
    /// </summary>
    public int DropItemId { get; private set; }
    /// <summary>
    /// 必然掉落的地图位置
    /// </summary>
    public System.Collections.Generic.List<int> FixDropId { get; private set; }

    public const int __ID__ = 744544713;
    /// <summary>
    /// Returns this class's constant, distinct from the others shown.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: DropItemId, TaskList and the FixDropId entries remain raw integers.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Resource and the other strings are not localized, so this does nothing.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The three lists go through CollectionToString and every entry, the last one included,
        // ends with a comma.
        return "{ "
        + "Tunnel:" + Tunnel + ","
        + "ItemRequired:" + ItemRequired + ","
        + "Resource:" + Resource + ","
        + "TaskList:" + TaskList + ","
        + "DropGem:" + DropGem + ","
        + "DropCountList:" + Bright.Common.StringUtil.CollectionToString(DropCountList) + ","
        + "DropWeightList:" + Bright.Common.StringUtil.CollectionToString(DropWeightList) + ","
        + "DropItemId:" + DropItemId + ","
        + "FixDropId:" + Bright.Common.StringUtil.CollectionToString(FixDropId) + ","
        + "}";
    }
}
}
