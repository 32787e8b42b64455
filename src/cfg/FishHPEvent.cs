/*
 * Holds one record pairing an HP percentage with a list of FishHPEventLabel entries, built from
 * JSON. The constructor checks ID and HPPercent as numbers. It then requires FishHPEventLabelList
 * to be an array of objects and hands each object to FishHPEventLabel.DeserializeFishHPEventLabel,
 * so a bad nested field aborts the whole record. Resolve and TranslateText forward to each label
 * in list order.
 */
namespace cfg;

public sealed class FishHPEvent :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishHPEvent(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // The 0 to 1 range is not enforced; any float loads. The next block throws on the first
        // array element that is not a JSON object.
        if (!_json["HPPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HPPercent = (float)_json["HPPercent"];
        {if(!_json["FishHPEventLabelList"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishHPEventLabelList = new System.Collections.Generic.List<FishHPEventLabel>(_json["FishHPEventLabelList"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishHPEventLabelList"].Children) { if(!__e.IsObject) { throw new Bright.Serialization.SerializationException(); } FishHPEventLabel __v;__v = FishHPEventLabel.DeserializeFishHPEventLabel(__e);FishHPEventLabelList.Add(__v); }}
        json = _json;
    }

    /// <summary>
    /// Keeps the given label list by reference without checking it.
    /// </summary>
    public FishHPEvent(int ID, float HPPercent, System.Collections.Generic.List<FishHPEventLabel> FishHPEventLabelList) 
    {
        this.ID = ID;
        this.HPPercent = HPPercent;
        this.FishHPEventLabelList = FishHPEventLabelList;
    }

    public static FishHPEvent DeserializeFishHPEvent(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishHPEvent(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 生命值百分比（0 ~ 1）
    /// </summary>
    public float HPPercent { get; private set; }
    public System.Collections.Generic.List<FishHPEventLabel> FishHPEventLabelList { get; private set; }
    
    public const int __ID__ = 606616826;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        // Null entries are skipped by the null-conditional call instead of throwing.
        foreach(var _e in FishHPEventLabelList) { _e?.Resolve(_tables); }
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var _e in FishHPEventLabelList) { _e?.TranslateText(translator); }
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "HPPercent:" + HPPercent + ","
        + "FishHPEventLabelList:" + Bright.Common.StringUtil.CollectionToString(FishHPEventLabelList) + ","
        + "}";
    }
}
