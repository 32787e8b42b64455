/*
 * Holds one fish-eat-fish configuration record read from JSON. The record has numbers, several int
 * and float lists, two strings and a flag. The JSON constructor checks each field's type in
 * declaration order and throws SerializationException at the first mismatch, so a record is either
 * built whole or not at all. The static DeserializeFishEatFish only wraps that constructor. A
 * second constructor builds the same record from ready values without any checks. Resolve and
 * TranslateText do nothing, because no field refers to another table or is read as localized text.
 */
namespace cfg;

public sealed class FishEatFish :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Keeps the source node as passed in. It is assigned only at the end of the JSON constructor,
    /// so it stays null for objects made with the value constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public FishEatFish(SimpleJSON.JSONNode _json) 
    {
        // In SimpleJSON, a missing key yields a node whose IsNumber is false, so an absent ID
        // throws the same way as a non-numeric one.
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Any number is accepted here; no range check is made on the float.
        if (!_json["PullingProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PullingProb = (float)_json["PullingProb"];
        // UIEatWeight and EatWeight are read independently, and nothing here ties the displayed
        // value to the applied one.
        if (!_json["UIEatWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  UIEatWeight = (int)_json["UIEatWeight"];
        // The five list blocks after this line each require a JSON array, size the new list to the
        // array's Count, and reject any element that is not a number. An empty array gives an
        // empty list, never null. For example, [1, 2, "a"] throws on the third element, and the
        // record is not returned.
        if (!_json["EatWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EatWeight = (int)_json["EatWeight"];
        { if(!_json["FirstFishQuality"].IsArray) { throw new Bright.Serialization.SerializationException(); } FirstFishQuality = new System.Collections.Generic.List<int>(_json["FirstFishQuality"].Count); foreach(SimpleJSON.JSONNode __e in _json["FirstFishQuality"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; FirstFishQuality.Add(__v); }   }
        { if(!_json["MiddleFishQuality"].IsArray) { throw new Bright.Serialization.SerializationException(); } MiddleFishQuality = new System.Collections.Generic.List<int>(_json["MiddleFishQuality"].Count); foreach(SimpleJSON.JSONNode __e in _json["MiddleFishQuality"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; MiddleFishQuality.Add(__v); }   }
        { if(!_json["MiddleFishCount"].IsArray) { throw new Bright.Serialization.SerializationException(); } MiddleFishCount = new System.Collections.Generic.List<int>(_json["MiddleFishCount"].Count); foreach(SimpleJSON.JSONNode __e in _json["MiddleFishCount"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; MiddleFishCount.Add(__v); }   }
        { if(!_json["MiddleFishCountWeight"].IsArray) { throw new Bright.Serialization.SerializationException(); } MiddleFishCountWeight = new System.Collections.Generic.List<int>(_json["MiddleFishCountWeight"].Count); foreach(SimpleJSON.JSONNode __e in _json["MiddleFishCountWeight"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; MiddleFishCountWeight.Add(__v); }   }
        { if(!_json["UIEatHpPercent"].IsArray) { throw new Bright.Serialization.SerializationException(); } UIEatHpPercent = new System.Collections.Generic.List<float>(_json["UIEatHpPercent"].Count); foreach(SimpleJSON.JSONNode __e in _json["UIEatHpPercent"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } float __v; __v = (float)__e; UIEatHpPercent.Add(__v); }   }
        // A JSON string is required, though it may be empty; a number or null here throws rather
        // than being converted.
        if (!_json["WarningAfterEat"].IsString) { throw new Bright.Serialization.SerializationException(); }  WarningAfterEat = (string)_json["WarningAfterEat"];
        // Only a JSON true or false passes IsBoolean; 0, 1 or the string "true" throw.
        if (!_json["IsDarkness"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  IsDarkness = (bool)_json["IsDarkness"];
        if (!_json["CruiseExtraScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CruiseExtraScale = (float)_json["CruiseExtraScale"];
        if (!_json["CruiseBg"].IsString) { throw new Bright.Serialization.SerializationException(); }  CruiseBg = (string)_json["CruiseBg"];
        // The block after this line reads CruiseAppearForTargetFishQuality as a float list, with
        // the same array and element checks as the lists above.
        if (!_json["CruiseMaxCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CruiseMaxCount = (int)_json["CruiseMaxCount"];
        { if(!_json["CruiseAppearForTargetFishQuality"].IsArray) { throw new Bright.Serialization.SerializationException(); } CruiseAppearForTargetFishQuality = new System.Collections.Generic.List<float>(_json["CruiseAppearForTargetFishQuality"].Count); foreach(SimpleJSON.JSONNode __e in _json["CruiseAppearForTargetFishQuality"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } float __v; __v = (float)__e; CruiseAppearForTargetFishQuality.Add(__v); }   }
        // Reached only after every check has passed.
        json = _json;
    }

    /// <summary>
    /// Stores each argument as given without validation or null checks. Lists are kept by
    /// reference, so later changes to the caller's list show through this record.
    /// </summary>
    public FishEatFish(int ID, float PullingProb, int UIEatWeight, int EatWeight, System.Collections.Generic.List<int> FirstFishQuality, System.Collections.Generic.List<int> MiddleFishQuality, System.Collections.Generic.List<int> MiddleFishCount, System.Collections.Generic.List<int> MiddleFishCountWeight, System.Collections.Generic.List<float> UIEatHpPercent, string WarningAfterEat, bool IsDarkness, float CruiseExtraScale, string CruiseBg, int CruiseMaxCount, System.Collections.Generic.List<float> CruiseAppearForTargetFishQuality) 
    {
        this.ID = ID;
        this.PullingProb = PullingProb;
        this.UIEatWeight = UIEatWeight;
        this.EatWeight = EatWeight;
        this.FirstFishQuality = FirstFishQuality;
        this.MiddleFishQuality = MiddleFishQuality;
        this.MiddleFishCount = MiddleFishCount;
        this.MiddleFishCountWeight = MiddleFishCountWeight;
        this.UIEatHpPercent = UIEatHpPercent;
        this.WarningAfterEat = WarningAfterEat;
        this.IsDarkness = IsDarkness;
        this.CruiseExtraScale = CruiseExtraScale;
        this.CruiseBg = CruiseBg;
        this.CruiseMaxCount = CruiseMaxCount;
        this.CruiseAppearForTargetFishQuality = CruiseAppearForTargetFishQuality;
    }

    /// <summary>
    /// Static entry point, identical to calling the JSON constructor.
    /// </summary>
    public static FishEatFish DeserializeFishEatFish(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishEatFish(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 钓起来的概率（/this_fish_count）
    /// </summary>
    public float PullingProb { get; private set; }
    /// <summary>
    /// 吃掉这条鱼得到的资源（UI显示）
    /// </summary>
    public int UIEatWeight { get; private set; }
    /// <summary>
    /// 吃掉这条鱼得到的资源
    /// </summary>
    public int EatWeight { get; private set; }
    /// <summary>
    /// 第一回合钓到的鱼的品质
    /// </summary>
    public System.Collections.Generic.List<int> FirstFishQuality { get; private set; }
    /// <summary>
    /// 第二回合钓到的鱼的品质（从第二回合钓到最后一回合）
    /// </summary>
    public System.Collections.Generic.List<int> MiddleFishQuality { get; private set; }
    /// <summary>
    /// 第二回合钓到的鱼的数量
    /// </summary>
    public System.Collections.Generic.List<int> MiddleFishCount { get; private set; }
    /// <summary>
    /// 第二回合钓到的鱼（需要钓多少次）的权重
    /// </summary>
    public System.Collections.Generic.List<int> MiddleFishCountWeight { get; private set; }
    /// <summary>
    /// 显示UI时的血量百分比（0 ~ 1）,如果吃了该鱼血量=0,则不显示UI
    /// </summary>
    public System.Collections.Generic.List<float> UIEatHpPercent { get; private set; }
    /// <summary>
    /// 吃了之后的警告语 ,可用的替换参数 __WARNING_TIPS 对应的是warningTips
    /// </summary>
    public string WarningAfterEat { get; private set; }
    /// <summary>
    /// 是否是黑暗的海域（台灯光会有所不同）
    /// </summary>
    public bool IsDarkness { get; private set; }
    /// <summary>
    /// Cruise鱼，比同区域的鱼大了多少倍（0 ~ 1）
    /// </summary>
    public float CruiseExtraScale { get; private set; }
    /// <summary>
    /// Cruise经过时的背景图片
    /// </summary>
    public string CruiseBg { get; private set; }
    /// <summary>
    /// Cruise 一次最多出现几次
    /// </summary>
    public int CruiseMaxCount { get; private set; }
    /// <summary>
    /// Cruise出现的时候，钓上来的鱼比较多
    /// </summary>
    public System.Collections.Generic.List<float> CruiseAppearForTargetFishQuality { get; private set; }
    
    /// <summary>
    /// Fixed per-type identifier that GetTypeId returns; each bean class in this set has its own
    /// distinct constant.
    /// </summary>
    public const int __ID__ = -1527219144;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty, because no field is resolved into a reference to another table.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty: WarningAfterEat and CruiseBg are read as plain strings, not key/text pairs, so there
    /// is nothing for a translator to replace.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Builds a one-line dump of every property in declaration order as Name:value, each followed
    /// by a comma, including the last. Lists go through StringUtil.CollectionToString. Numbers use
    /// the current culture's formatting. Example output: "{ ID:1,PullingProb:0.5,...,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "PullingProb:" + PullingProb + ","
        + "UIEatWeight:" + UIEatWeight + ","
        + "EatWeight:" + EatWeight + ","
        + "FirstFishQuality:" + Bright.Common.StringUtil.CollectionToString(FirstFishQuality) + ","
        + "MiddleFishQuality:" + Bright.Common.StringUtil.CollectionToString(MiddleFishQuality) + ","
        + "MiddleFishCount:" + Bright.Common.StringUtil.CollectionToString(MiddleFishCount) + ","
        + "MiddleFishCountWeight:" + Bright.Common.StringUtil.CollectionToString(MiddleFishCountWeight) + ","
        + "UIEatHpPercent:" + Bright.Common.StringUtil.CollectionToString(UIEatHpPercent) + ","
        + "WarningAfterEat:" + WarningAfterEat + ","
        + "IsDarkness:" + IsDarkness + ","
        + "CruiseExtraScale:" + CruiseExtraScale + ","
        + "CruiseBg:" + CruiseBg + ","
        + "CruiseMaxCount:" + CruiseMaxCount + ","
        + "CruiseAppearForTargetFishQuality:" + Bright.Common.StringUtil.CollectionToString(CruiseAppearForTargetFishQuality) + ","
        + "}";
    }
}
