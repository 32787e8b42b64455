/*
 * Extends DiggingItemProp with an animation parameter, an appear animation name and an appear
 * effect name. The JSON constructor runs the base constructor on the same node before it reads
 * these three fields. Resolve and TranslateText pass straight through to the base class.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

public sealed class RowClear :  DiggingItemProp 
{
    public RowClear(SimpleJSON.JSONNode _json) : base(_json) 
    {
        if(!_json["Param"].IsNumber) { throw new SerializationException(); }  Param = (int)_json["Param"]; 
        if(!_json["AppearAnim"].IsString) { throw new SerializationException(); }  AppearAnim = (string)_json["AppearAnim"]; 
        if(!_json["AppearFx"].IsString) { throw new SerializationException(); }  AppearFx = (string)_json["AppearFx"]; 
json = _json; 
    }

    /// <summary>
    /// Calls the parameterless base constructor, so no base fields are set from arguments, and json
    /// stays null.
    /// </summary>
    public RowClear(int Param, string AppearAnim, string AppearFx ) : base() 
    {
        this.Param = Param;
        this.AppearAnim = AppearAnim;
        this.AppearFx = AppearFx;
    }

    public static RowClear DeserializeRowClear(JSONNode _json)
    {
        return new cfg.RowClear(_json);
    }

    /// <summary>
    /// 动画参数，配置-1
    /// </summary>
    public int Param { get; private set; }
    /// <summary>
    /// 动画播放
    /// </summary>
    public string AppearAnim { get; private set; }
    /// <summary>
    /// 特效
    /// </summary>
    public string AppearFx { get; private set; }
    
      public override int GetTypeId() => __ID__;


      /// <summary>
      /// The new modifier hides the base class's constant, so the overriding GetTypeId above
      /// reports this subclass's identifier.
      /// </summary>
      public new const int __ID__ = 82282675;
      public override string ToString()
      {
          // Lists only the three fields declared here, not those of the base class.
          return "{ "
      + "Param:" + Param + ","
      + "AppearAnim:" + AppearAnim + ","
      + "AppearFx:" + AppearFx + ","
      + "}";
      }

      public override void Resolve(Dictionary<string, object> _tables)
      {
        base.Resolve(_tables);
      }

      public override void TranslateText(System.Func<string, string, string> translator)
      {
        base.TranslateText(translator);
      }
      public JSONNode json;
    }
}
