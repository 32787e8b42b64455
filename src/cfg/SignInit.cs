/*
 * Holds one sign-in pool row: its ID, the name of a special sign image and a list of daily sign-in
 * entries read as ints. The JSON constructor throws SerializationException if a field is missing,
 * if SignDayList is not an array, or if it holds a non-number. Resolve and TranslateText are
 * empty.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class SignInit :  Bright.Config.BeanBase 
{
    public SignInit(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; 
        if(!_json["SpecialSignName"].IsString) { throw new SerializationException(); }  SpecialSignName = (string)_json["SpecialSignName"]; 
        { if(!_json["SignDayList"].IsArray) { throw new SerializationException(); } SignDayList = new System.Collections.Generic.List<int>(_json["SignDayList"].Count); foreach(var _e in _json["SignDayList"].Children) { int _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(int)_e; SignDayList.Add(_v); }   }
// SignDayList keeps the JSON order, so the first array element is at index 0. The list may be
// empty, because [] passes the IsArray check.
json = _json; 
    }

    /// <summary>
    /// Stores the given list reference as is and leaves json null.
    /// </summary>
    public SignInit(int ID, string SpecialSignName, System.Collections.Generic.List<int> SignDayList ) 
    {
        this.ID = ID;
        this.SpecialSignName = SpecialSignName;
        this.SignDayList = SignDayList;
    }

    public static SignInit DeserializeSignInit(JSONNode _json)
    {
        return new cfg.SignInit(_json);
    }

    /// <summary>
    /// 签到池编号
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 签的特殊图
    /// </summary>
    public string SpecialSignName { get; private set; }
    /// <summary>
    /// 每日签到列表
    /// </summary>
    public System.Collections.Generic.List<int> SignDayList { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = 375649421;
      public override string ToString()
      {
          return "{ "
      + "ID:" + ID + ","
      + "SpecialSignName:" + SpecialSignName + ","
      + "SignDayList:" + Bright.Common.StringUtil.CollectionToString(SignDayList) + ","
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
