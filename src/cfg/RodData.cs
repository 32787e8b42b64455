/*
 * Holds one rod definition read from JSON: quality, skins, an enum type, action and power
 * settings, stat ids, damage lists, waiting settings, an avatar and collection reward values. The
 * JSON constructor checks and assigns twenty-three fields in order and keeps the node in json. It
 * throws SerializationException at the first field that is missing or of the wrong JSON type. The
 * value constructor takes only the first nineteen fields, so Avatar and the three collection
 * fields keep their default values when an object is built that way. Resolve and TranslateText are
 * empty.
 */
namespace cfg
{
public sealed class RodData :  Bright.Config.BeanBase 
{
    public RodData(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Quality = (int)_json["Quality"];
         { var __json0 = _json["SkinList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } SkinList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0;
 // SkinList accepts any JSON array of numbers, including an empty one. The list capacity matches
 // the array count, and each element is cast to int before being appended.
 SkinList.Add(__v0); }  }
        // The enum is cast from AsInt without a range check, so any integer is stored, even one
        // with no matching RodType member.
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Type = (RodType)_json["Type"].AsInt;
        // ActionType and PowerType use the same IsNumber check, so 2.9 would pass and then be
        // converted by the int cast.
        if(!_json["ActionType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ActionType = (int)_json["ActionType"];
        if(!_json["PowerType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } PowerType = (int)_json["PowerType"];
        if(!_json["Length"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Length = (float)_json["Length"];
        // Action and Power are strings, separate from the numeric ActionType and PowerType read
        // above; a numeric JSON value in either fails IsString.
        if(!_json["Action"].IsString) { throw new Bright.Serialization.SerializationException(); } Action = (string)_json["Action"];
        if(!_json["Power"].IsString) { throw new Bright.Serialization.SerializationException(); } Power = (string)_json["Power"];
         { var __json0 = _json["InitialBasicStats"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } InitialBasicStats = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0;
 // InitialBasicStats is an int list read the same way as SkinList; no element count is required,
 // so an empty array gives an empty list.
 InitialBasicStats.Add(__v0); }  }
        if(!_json["LevelupID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } LevelupID = (int)_json["LevelupID"];
        if(!_json["EnhancementID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } EnhancementID = (int)_json["EnhancementID"];
        // DisplayDamageSpeed is a single float, read independently of the DamageInterval list that
        // follows.
        if(!_json["DisplayDamageSpeed"].IsNumber) { throw new Bright.Serialization.SerializationException(); } DisplayDamageSpeed = (float)_json["DisplayDamageSpeed"];
         { var __json0 = _json["DamageMag"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DamageMag = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (float)__e0;
 DamageMag.Add(__v0); }  }
         { var __json0 = _json["DamageInterval"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DamageInterval = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (float)__e0;
 // DamageMag and DamageInterval are read as two separate float arrays, and nothing here requires
 // equal lengths; for example, [1.0, 1.5] together with [0.5] both load.
 DamageInterval.Add(__v0); }  }
        // HoldThreshold and ComboTime are floats, so unlike the int fields, a fractional JSON
        // value such as 0.25 keeps its fraction.
        if(!_json["HoldThreshold"].IsNumber) { throw new Bright.Serialization.SerializationException(); } HoldThreshold = (float)_json["HoldThreshold"];
        if(!_json["ComboTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ComboTime = (float)_json["ComboTime"];
        if(!_json["WaitingZone"].IsNumber) { throw new Bright.Serialization.SerializationException(); } WaitingZone = (int)_json["WaitingZone"];
         { var __json0 = _json["WaitingSequence"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } WaitingSequence = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0;
 // WaitingSequence is checked element by element; a string element such as "3" fails IsNumber and
 // aborts the whole constructor.
 WaitingSequence.Add(__v0); }  }
        // The last four fields are read after all the rod data, so a missing Avatar still fails
        // construction even when every earlier field is valid.
        if(!_json["Avatar"].IsString) { throw new Bright.Serialization.SerializationException(); } Avatar = (string)_json["Avatar"];
        if(!_json["CollectionRewardType"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CollectionRewardType = (int)_json["CollectionRewardType"];
        if(!_json["CollectionRewardIcon"].IsString) { throw new Bright.Serialization.SerializationException(); } CollectionRewardIcon = (string)_json["CollectionRewardIcon"];
        // CollectionReward must be a JSON number; an integer such as 1 is accepted and becomes
        // 1.0f.
        if(!_json["CollectionReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CollectionReward = (float)_json["CollectionReward"];
        // Only this constructor stores json; the value constructor leaves it null.
        json = _json;
    }

    public RodData(int ID, int Quality, System.Collections.Generic.List<int> SkinList, RodType Type, int ActionType, int PowerType, float Length, string Action, string Power, System.Collections.Generic.List<int> InitialBasicStats, int LevelupID, int EnhancementID, float DisplayDamageSpeed, System.Collections.Generic.List<float> DamageMag, System.Collections.Generic.List<float> DamageInterval, float HoldThreshold, float ComboTime, int WaitingZone, System.Collections.Generic.List<int> WaitingSequence ) 
    {
        this.ID = ID;
        this.Quality = Quality;
        this.SkinList = SkinList;
        this.Type = Type;
        this.ActionType = ActionType;
        this.PowerType = PowerType;
        this.Length = Length;
        this.Action = Action;
        this.Power = Power;
        this.InitialBasicStats = InitialBasicStats;
        this.LevelupID = LevelupID;
        this.EnhancementID = EnhancementID;
        this.DisplayDamageSpeed = DisplayDamageSpeed;
        this.DamageMag = DamageMag;
        this.DamageInterval = DamageInterval;
        this.HoldThreshold = HoldThreshold;
        this.ComboTime = ComboTime;
        this.WaitingZone = WaitingZone;
        this.WaitingSequence = WaitingSequence;
    }

    public static RodData DeserializeRodData(SimpleJSON.JSONNode _json)
    {
        return new RodData(_json);
    }

    public int ID { get; private set; }
    public int Quality { get; private set; }
    public System.Collections.Generic.List<int> SkinList { get; private set; }
    public RodType Type { get; private set; }
    public int ActionType { get; private set; }
    public int PowerType { get; private set; }
    public float Length { get; private set; }
    public string Action { get; private set; }
    public string Power { get; private set; }
    public System.Collections.Generic.List<int> InitialBasicStats { get; private set; }
    public int LevelupID { get; private set; }
    public int EnhancementID { get; private set; }
    public float DisplayDamageSpeed { get; private set; }
    public System.Collections.Generic.List<float> DamageMag { get; private set; }
    public System.Collections.Generic.List<float> DamageInterval { get; private set; }
    public float HoldThreshold { get; private set; }
    public float ComboTime { get; private set; }
    public int WaitingZone { get; private set; }
    public System.Collections.Generic.List<int> WaitingSequence { get; private set; }
    /// <summary>
    /// 鱼竿头像
    /// </summary>
    public string Avatar { get; private set; }
    /// <summary>
    /// 收集奖励类型(1-3)
    /// </summary>
    public int CollectionRewardType { get; private set; }
    /// <summary>
    /// 收集奖励图标
    /// </summary>
    public string CollectionRewardIcon { get; private set; }
    /// <summary>
    /// 收集奖励加成(小数, 0.15 = 15%)
    /// </summary>
    public float CollectionReward { get; private set; }

    public SimpleJSON.JSONNode json;
    /// <summary>
    /// GetTypeId returns this fixed constant, which differs from the constant of every other class
    /// shown here.
    /// </summary>
    public const int __ID__ = -1261798927;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    /// <summary>
    /// Empty, because no field of this class is read as a key and text pair, unlike Robot or
    /// RodAccessoriesData.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists are printed through CollectionToString, and the enum prints by member name, or by
        // its number when the value is undefined. Every entry, including the last, ends with a
        // comma.
        return "{ "
        + "ID:" + ID + ","
        + "Quality:" + Quality + ","
        + "SkinList:" + Bright.Common.StringUtil.CollectionToString(SkinList) + ","
        + "Type:" + Type + ","
        + "ActionType:" + ActionType + ","
        + "PowerType:" + PowerType + ","
        + "Length:" + Length + ","
        + "Action:" + Action + ","
        + "Power:" + Power + ","
        + "InitialBasicStats:" + Bright.Common.StringUtil.CollectionToString(InitialBasicStats) + ","
        + "LevelupID:" + LevelupID + ","
        + "EnhancementID:" + EnhancementID + ","
        + "DisplayDamageSpeed:" + DisplayDamageSpeed + ","
        + "DamageMag:" + Bright.Common.StringUtil.CollectionToString(DamageMag) + ","
        + "DamageInterval:" + Bright.Common.StringUtil.CollectionToString(DamageInterval) + ","
        + "HoldThreshold:" + HoldThreshold + ","
        + "ComboTime:" + ComboTime + ","
        + "WaitingZone:" + WaitingZone + ","
        + "WaitingSequence:" + Bright.Common.StringUtil.CollectionToString(WaitingSequence) + ","
        + "Avatar:" + Avatar + ","
        + "CollectionRewardType:" + CollectionRewardType + ","
        + "CollectionRewardIcon:" + CollectionRewardIcon + ","
        + "CollectionReward:" + CollectionReward + ","
        + "}";
    }
}
}
