/*
 * Holds one zone config row keyed by ID. It has two int lists (the zone sequence and the per-point
 * scale) and two float lists of extra damage values, each read from a JSON array. A non-array
 * field or a mistyped element throws SerializationException, as in the other config beans. Resolve
 * and TranslateText have nothing to do.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class RodWaitingZone :  Bright.Config.BeanBase 
{
    /// <summary>
    /// ZoneSequence and ZoneScale elements are cast to int, and the two damage lists to float,
    /// keeping the JSON array order. The property comments speak of 12 points, but no list length
    /// is enforced here, so an 11-element ZoneScale loads without error.
    /// </summary>
    public RodWaitingZone(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; 
        { if(!_json["ZoneSequence"].IsArray) { throw new SerializationException(); } ZoneSequence = new System.Collections.Generic.List<int>(_json["ZoneSequence"].Count); foreach(var _e in _json["ZoneSequence"].Children) { int _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(int)_e; ZoneSequence.Add(_v); }   }
        { if(!_json["ZoneScale"].IsArray) { throw new SerializationException(); } ZoneScale = new System.Collections.Generic.List<int>(_json["ZoneScale"].Count); foreach(var _e in _json["ZoneScale"].Children) { int _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(int)_e; ZoneScale.Add(_v); }   }
        { if(!_json["ZoneExtraDamage"].IsArray) { throw new SerializationException(); } ZoneExtraDamage = new System.Collections.Generic.List<float>(_json["ZoneExtraDamage"].Count); foreach(var _e in _json["ZoneExtraDamage"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; ZoneExtraDamage.Add(_v); }   }
        { if(!_json["ZoneExtraDamageRandom"].IsArray) { throw new SerializationException(); } ZoneExtraDamageRandom = new System.Collections.Generic.List<float>(_json["ZoneExtraDamageRandom"].Count); foreach(var _e in _json["ZoneExtraDamageRandom"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; ZoneExtraDamageRandom.Add(_v); }   }
// ZoneScale values are stored as raw integers. With the unit of one ten-thousandth, 10000 stands
// for 1.0 and 5000 for 0.5, and that division is left to whoever reads the value.
json = _json; 
    }

    /// <summary>
    /// Positional constructor; it keeps the list references passed in and does not set json.
    /// </summary>
    public RodWaitingZone(int ID, System.Collections.Generic.List<int> ZoneSequence, System.Collections.Generic.List<int> ZoneScale, System.Collections.Generic.List<float> ZoneExtraDamage, System.Collections.Generic.List<float> ZoneExtraDamageRandom ) 
    {
        this.ID = ID;
        this.ZoneSequence = ZoneSequence;
        this.ZoneScale = ZoneScale;
        this.ZoneExtraDamage = ZoneExtraDamage;
        this.ZoneExtraDamageRandom = ZoneExtraDamageRandom;
    }

    public static RodWaitingZone DeserializeRodWaitingZone(JSONNode _json)
    {
        return new cfg.RodWaitingZone(_json);
    }

    /// <summary>
    /// 相同ID的区域
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 落点区域中12个浮漂点1~12（等级1-4生效）
    /// </summary>
    public System.Collections.Generic.List<int> ZoneSequence { get; private set; }
    /// <summary>
    /// 落点区域中每个浮漂1个，共12个，数值统一为10000，单位是万分之一，对应12个点位置
    /// </summary>
    public System.Collections.Generic.List<int> ZoneScale { get; private set; }
    /// <summary>
    /// 是否引入额外伤害_根据不同等级
    /// </summary>
    public System.Collections.Generic.List<float> ZoneExtraDamage { get; private set; }
    /// <summary>
    /// 额外随机伤害
    /// </summary>
    public System.Collections.Generic.List<float> ZoneExtraDamageRandom { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = 1155458930;
      public override string ToString()
      {
          // Debug text; each collection is rendered through StringUtil.CollectionToString.
          return "{ "
      + "ID:" + ID + ","
      + "ZoneSequence:" + Bright.Common.StringUtil.CollectionToString(ZoneSequence) + ","
      + "ZoneScale:" + Bright.Common.StringUtil.CollectionToString(ZoneScale) + ","
      + "ZoneExtraDamage:" + Bright.Common.StringUtil.CollectionToString(ZoneExtraDamage) + ","
      + "ZoneExtraDamageRandom:" + Bright.Common.StringUtil.CollectionToString(ZoneExtraDamageRandom) + ","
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
