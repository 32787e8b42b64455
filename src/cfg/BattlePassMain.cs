/*
 * Describes one battle pass configuration read from JSON. It holds scalar ids, prices and reward
 * numbers plus six integer lists covering levels, reminder levels, free and prime rewards, and
 * daily and weekly tasks. The JSON constructor validates and copies each field in order, and the
 * value constructor assigns them in the same order. DeserializeBattlePassMain is a thin wrapper
 * around the JSON path. Resolve is empty, so the integers in lists such as LevelList and
 * DailyTaskList stay plain numbers and are not linked to other tables here. Text translation is
 * likewise a no-op.
 */
namespace cfg
{
public sealed class BattlePassMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Sixteen fields are read in sequence, and the first failed check throws a
    /// SerializationException, so a bad "ExpToCash" is reported only after all earlier fields were
    /// read. Scalars must be JSON numbers. The six list fields must be arrays whose elements are
    /// all numbers. An empty array is accepted and gives an empty list.
    /// </summary>
    public BattlePassMain(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"]; }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"]; }
        { if(!_json["ExpItem"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExpItem = (int)_json["ExpItem"]; }
        { var __json0 = _json["LevelList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } LevelList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; LevelList.Add(__v0); }   }
        { var __json0 = _json["RemindLevel"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } RemindLevel = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; RemindLevel.Add(__v0); }   }
        { if(!_json["PrimeIAPID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PrimeIAPID = (int)_json["PrimeIAPID"]; }
        { if(!_json["PrimeReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PrimeReward = (int)_json["PrimeReward"]; }
        { if(!_json["DeluxeIAPID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DeluxeIAPID = (int)_json["DeluxeIAPID"]; }
        { if(!_json["DeluxeReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DeluxeReward = (int)_json["DeluxeReward"]; }
        { var __json0 = _json["FreeRewardList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } FreeRewardList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FreeRewardList.Add(__v0); }   }
        { var __json0 = _json["PrimeRewardList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } PrimeRewardList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; PrimeRewardList.Add(__v0); }   }
        { var __json0 = _json["DailyTaskList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DailyTaskList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; DailyTaskList.Add(__v0); }   }
        { var __json0 = _json["WeeklyTaskList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } WeeklyTaskList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; WeeklyTaskList.Add(__v0); }   }
        { if(!_json["ExpPrice"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExpPrice = (int)_json["ExpPrice"]; }
        { if(!_json["BuyLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BuyLevel = (int)_json["BuyLevel"]; }
        { if(!_json["ExpToCash"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExpToCash = (int)_json["ExpToCash"]; }
        // Reached only when all sixteen fields parsed. The node is kept as given, so it refers to
        // the same JSON tree the caller passed in.
        this.json = _json;
    }

    /// <summary>
    /// Performs no checks: list arguments may be null or of any length, and they are stored by
    /// reference. The json field is not set on this path.
    /// </summary>
    public BattlePassMain(int Id, int Type, int ExpItem, System.Collections.Generic.List<int> LevelList, System.Collections.Generic.List<int> RemindLevel, int PrimeIAPID, int PrimeReward, int DeluxeIAPID, int DeluxeReward, System.Collections.Generic.List<int> FreeRewardList, System.Collections.Generic.List<int> PrimeRewardList, System.Collections.Generic.List<int> DailyTaskList, System.Collections.Generic.List<int> WeeklyTaskList, int ExpPrice, int BuyLevel, int ExpToCash ) 
    {
        this.Id = Id;
        this.Type = Type;
        this.ExpItem = ExpItem;
        this.LevelList = LevelList;
        this.RemindLevel = RemindLevel;
        this.PrimeIAPID = PrimeIAPID;
        this.PrimeReward = PrimeReward;
        this.DeluxeIAPID = DeluxeIAPID;
        this.DeluxeReward = DeluxeReward;
        this.FreeRewardList = FreeRewardList;
        this.PrimeRewardList = PrimeRewardList;
        this.DailyTaskList = DailyTaskList;
        this.WeeklyTaskList = WeeklyTaskList;
        this.ExpPrice = ExpPrice;
        this.BuyLevel = BuyLevel;
        this.ExpToCash = ExpToCash;
    }

    /// <summary>
    /// Behaves the same as calling the JSON constructor, and exceptions from it pass straight
    /// through to the caller.
    /// </summary>
    public static BattlePassMain DeserializeBattlePassMain(SimpleJSON.JSONNode _json)
    {
        return new BattlePassMain(_json);
    }

    public int Id { get; private set; }
    public int Type { get; private set; }
    public int ExpItem { get; private set; }
    /// <summary>
    /// The private setter stops the list from being replaced, but not its contents from being
    /// changed through this property; the same holds for the other five lists.
    /// </summary>
    public System.Collections.Generic.List<int> LevelList { get; private set; }
    public System.Collections.Generic.List<int> RemindLevel { get; private set; }
    public int PrimeIAPID { get; private set; }
    public int PrimeReward { get; private set; }
    public int DeluxeIAPID { get; private set; }
    public int DeluxeReward { get; private set; }
    public System.Collections.Generic.List<int> FreeRewardList { get; private set; }
    public System.Collections.Generic.List<int> PrimeRewardList { get; private set; }
    public System.Collections.Generic.List<int> DailyTaskList { get; private set; }
    public System.Collections.Generic.List<int> WeeklyTaskList { get; private set; }
    public int ExpPrice { get; private set; }
    public int BuyLevel { get; private set; }
    public int ExpToCash { get; private set; }
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// GetTypeId returns this constant, which identifies the class rather than any single record.
    /// </summary>
    public const int __ID__ = 1765783138;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// The body is empty, so every id-like field keeps the raw integer it was loaded with.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists are rendered through StringUtil.CollectionToString and scalars through default
        // integer formatting. Each entry ends with a comma, so the text closes with ",}".
        return "{ "
        + "Id:" + Id + ","
        + "Type:" + Type + ","
        + "ExpItem:" + ExpItem + ","
        + "LevelList:" + Bright.Common.StringUtil.CollectionToString(LevelList) + ","
        + "RemindLevel:" + Bright.Common.StringUtil.CollectionToString(RemindLevel) + ","
        + "PrimeIAPID:" + PrimeIAPID + ","
        + "PrimeReward:" + PrimeReward + ","
        + "DeluxeIAPID:" + DeluxeIAPID + ","
        + "DeluxeReward:" + DeluxeReward + ","
        + "FreeRewardList:" + Bright.Common.StringUtil.CollectionToString(FreeRewardList) + ","
        + "PrimeRewardList:" + Bright.Common.StringUtil.CollectionToString(PrimeRewardList) + ","
        + "DailyTaskList:" + Bright.Common.StringUtil.CollectionToString(DailyTaskList) + ","
        + "WeeklyTaskList:" + Bright.Common.StringUtil.CollectionToString(WeeklyTaskList) + ","
        + "ExpPrice:" + ExpPrice + ","
        + "BuyLevel:" + BuyLevel + ","
        + "ExpToCash:" + ExpToCash + ","
        + "}";
    }
}

}
