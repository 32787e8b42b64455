/*
 * Holds one wheel level row read from a SimpleJSON node: seven integer fields and an integer list
 * named WheelDrop. NextLevel holds another level's identifier as a plain int, so walking from
 * level to level means looking rows up elsewhere. Every field must have the expected JSON type,
 * and the first mismatch throws SerializationException. The value constructor sets all eight
 * fields and leaves json null. Resolve and TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 等级
/// </summary>
public sealed class WheelLevel :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelLevel(SimpleJSON.JSONNode _json)
    {
        if (!_json["Level"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Level = (int)_json["Level"];
        if (!_json["CostNumber"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CostNumber = (int)_json["CostNumber"];
        if (!_json["Wheel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Wheel = (int)_json["Wheel"];
        if (!_json["BuyCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BuyCount = (int)_json["BuyCount"];
        if (!_json["Price"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Price = (int)_json["Price"];
        // Stored as a number only; Resolve is empty, so nothing here checks that the target level
        // exists.
        if (!_json["NextLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextLevel = (int)_json["NextLevel"];
        if (!_json["NextLevelPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextLevelPoint = (int)_json["NextLevelPoint"];
        {
            var __json0 = _json["WheelDrop"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            // Element order follows the JSON array, e.g. [3, 5, 8] gives WheelDrop[0] = 3. An
            // empty array yields an empty list, not null.
            WheelDrop = new System.Collections.Generic.List<int>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                // The element is converted through SimpleJSON's implicit int conversion after the
                // IsNumber check.
                int __v0;                 if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                this.WheelDrop.Add(__v0);
            }
        }
        // Set only after the list has parsed completely.
        this.json = _json;
    }

    /// <summary>
    /// The WheelDrop list is stored by reference, not copied.
    /// </summary>
    public WheelLevel(int Level, int CostNumber, int Wheel, int BuyCount, int Price, int NextLevel, int NextLevelPoint, System.Collections.Generic.List<int> WheelDrop ) 
    {
        this.Level = Level;
        this.CostNumber = CostNumber;
        this.Wheel = Wheel;
        this.BuyCount = BuyCount;
        this.Price = Price;
        this.NextLevel = NextLevel;
        this.NextLevelPoint = NextLevelPoint;
        this.WheelDrop = WheelDrop;
    }

    public static WheelLevel DeserializeWheelLevel(SimpleJSON.JSONNode _json)
    {
        return new WheelLevel(_json);
    }

    /// <summary>
    /// 等级ID
    /// </summary>
    public int Level { get; private set; }
    /// <summary>
    /// 每一次看广告加多少积分
    /// </summary>
    public int CostNumber { get; private set; }
    /// <summary>
    /// 每日广告次数
    /// </summary>
    public int Wheel { get; private set; }
    /// <summary>
    /// 可以购买转盘次数
    /// </summary>
    public int BuyCount { get; private set; }
    /// <summary>
    /// 购买价格
    /// </summary>
    public int Price { get; private set; }
    /// <summary>
    /// 下一个等级ID
    /// </summary>
    public int NextLevel { get; private set; }
    /// <summary>
    /// 升级后直接加的积分
    /// </summary>
    public int NextLevelPoint { get; private set; }
    /// <summary>
    /// 权重列表
    /// </summary>
    public System.Collections.Generic.List<int> WheelDrop { get; private set; }

    public const int __ID__ = -669471479;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints the seven scalars in declaration order, then the list through CollectionToString,
        // with a comma after every field.
        return "{ "
        + "Level:" + Level + ","
        + "CostNumber:" + CostNumber + ","
        + "Wheel:" + Wheel + ","
        + "BuyCount:" + BuyCount + ","
        + "Price:" + Price + ","
        + "NextLevel:" + NextLevel + ","
        + "NextLevelPoint:" + NextLevelPoint + ","
        + "WheelDrop:" + Bright.Common.StringUtil.CollectionToString(WheelDrop) + ","
        + "}";
    }
}
}
