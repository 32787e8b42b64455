/*
 * Holds one vibration setting read from a SimpleJSON node: an integer ID, a list of vibration
 * strings and a list of float delays. The JSON constructor checks each field's type and throws
 * Bright.Serialization.SerializationException on the first mismatch, so an instance built from
 * JSON always has every field filled. The value constructor does no checks and leaves json null.
 * Resolve and TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 震动设置
/// </summary>
public sealed class VibrationDef :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw node kept after a successful parse; it stays null for objects built with the value
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public VibrationDef(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        {
            var __json0 = _json["VibrationList"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            VibrationList = new System.Collections.Generic.List<string>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                // A single non-string element aborts the whole constructor, so no half-filled list
                // is kept.
                string __v0;                 if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                VibrationList.Add(__v0);
            }
        }
        {
            var __json0 = _json["DelayList"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            // Capacity is preset from the element count, and the floats keep the JSON array order,
            // e.g. [0.1, 0.5] gives DelayList[0] = 0.1 and DelayList[1] = 0.5.
            DelayList = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                float __v0;                 if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                DelayList.Add(__v0);
            }
        }
        // Assigned last, so json is set only once every field has passed its check.
        this.json = _json;
    }

    /// <summary>
    /// Stores the given list references as they are, without copying them, and leaves json null.
    /// </summary>
    public VibrationDef(int ID, System.Collections.Generic.List<string> VibrationList, System.Collections.Generic.List<float> DelayList ) 
    {
        this.ID = ID;
        this.VibrationList = VibrationList;
        this.DelayList = DelayList;
    }

    public static VibrationDef DeserializeVibrationDef(SimpleJSON.JSONNode _json)
    {
        return new VibrationDef(_json);
    }

    /// <summary>
    /// id
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 震动列表
    /// </summary>
    public System.Collections.Generic.List<string> VibrationList { get; private set; }
    /// <summary>
    /// 震动延迟列表
    /// </summary>
    public System.Collections.Generic.List<float> DelayList { get; private set; }

    public const int __ID__ = 1077054515;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Lists are formatted through StringUtil.CollectionToString, and a comma follows every field,
    /// including the last, before the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "VibrationList:" + Bright.Common.StringUtil.CollectionToString(VibrationList) + ","
        + "DelayList:" + Bright.Common.StringUtil.CollectionToString(DelayList) + ","
        + "}";
    }
}
}
