/*
 * Holds one sign-in reward row that maps a sign-in day to a drop ID and an integer multiplier. All
 * three fields must be JSON numbers, or the constructor throws SerializationException.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class SignReward :  Bright.Config.BeanBase 
{
    public SignReward(SimpleJSON.JSONNode _json) 
    {
        if(!_json["SignDay"].IsNumber) { throw new SerializationException(); }  SignDay = (int)_json["SignDay"]; 
        if(!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = (int)_json["DropID"]; 
        // The JSON key is the lowercase multiplier, while the property is Multiplier. The value is
        // cast to int, so the property cannot hold a fractional multiplier.
        if(!_json["multiplier"].IsNumber) { throw new SerializationException(); }  Multiplier = (int)_json["multiplier"]; 
json = _json; 
    }

    /// <summary>
    /// The parameter keeps the lowercase JSON name; json is not set here.
    /// </summary>
    public SignReward(int SignDay, int DropID, int multiplier ) 
    {
        this.SignDay = SignDay;
        this.DropID = DropID;
        this.Multiplier = multiplier;
    }

    public static SignReward DeserializeSignReward(JSONNode _json)
    {
        return new cfg.SignReward(_json);
    }

    /// <summary>
    /// 签到天数
    /// </summary>
    public int SignDay { get; private set; }
    /// <summary>
    /// 奖励编号-签到奖励
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 提升倍率
    /// </summary>
    public int Multiplier { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = 471593836;
      public override string ToString()
      {
          return "{ "
      + "SignDay:" + SignDay + ","
      + "DropID:" + DropID + ","
      + "Multiplier:" + Multiplier + ","
      + "}";
      }

      public void Resolve(Dictionary<string, object> _tables)
      {
      }

      public void TranslateText(System.Func<string, string, string> translator)
      {
      }
      public JSONNode json;
    }
}
