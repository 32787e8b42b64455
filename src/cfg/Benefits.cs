/*
 * Holds one row of the privilege unlock table. It has an id read from the lowercase JSON key "id",
 * a list of integer account levels and a list of float privilege values. The two lists are read
 * independently, with no check that their lengths match.
 */
namespace cfg
{
/// <summary>
/// 玩家特权解锁表
/// </summary>
public sealed class Benefits :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The data key is the lowercase "id" while the property is Id. Data written with "Id" instead
    /// fails the number check and throws a SerializationException. BenefitsValue elements are
    /// converted with a float cast after passing IsNumber.
    /// </summary>
    public Benefits(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["id"]; }
        { var __json0 = _json["AccountLevel"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } AccountLevel = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; AccountLevel.Add(__v0); }   }
        { var __json0 = _json["BenefitsValue"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } BenefitsValue = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0; BenefitsValue.Add(__v0); }   }
        this.json = _json;
    }

    /// <summary>
    /// The parameter id fills Id. Both lists are kept by reference, and json stays null.
    /// </summary>
    public Benefits(int id, System.Collections.Generic.List<int> AccountLevel, System.Collections.Generic.List<float> BenefitsValue ) 
    {
        this.Id = id;
        this.AccountLevel = AccountLevel;
        this.BenefitsValue = BenefitsValue;
    }

    public static Benefits DeserializeBenefits(SimpleJSON.JSONNode _json)
    {
        return new Benefits(_json);
    }

    public int Id { get; private set; }
    /// <summary>
    /// 解锁的账号等级
    /// </summary>
    public System.Collections.Generic.List<int> AccountLevel { get; private set; }
    /// <summary>
    /// 特权值
    /// </summary>
    public System.Collections.Generic.List<float> BenefitsValue { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1750549212;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Both lists go through StringUtil.CollectionToString, and each entry ends with a comma.
        return "{ "
        + "Id:" + Id + ","
        + "AccountLevel:" + Bright.Common.StringUtil.CollectionToString(AccountLevel) + ","
        + "BenefitsValue:" + Bright.Common.StringUtil.CollectionToString(BenefitsValue) + ","
        + "}";
    }
}

}
