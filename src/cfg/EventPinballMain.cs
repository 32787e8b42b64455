/*
 * Parses one pinball-event settings row from a SimpleJSON node into typed properties, or takes the
 * same values directly through the second constructor. The fields are UI and scene names, resource
 * lists, spin numbers, camera placement, a starting luck value and guidance group names. The JSON
 * constructor checks each key in declaration order and throws
 * Bright.Serialization.SerializationException at the first key whose node has the wrong type. It
 * keeps the source node only after all fields have been read. Resolve and TranslateText are empty,
 * and ToString joins every field into one line.
 */
namespace cfg
{
/// <summary>
///弹球活动表
/// </summary>
public sealed class EventPinballMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw node this object was parsed from; it stays null when the value constructor is used.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// String keys must be real JSON strings: "Scene": 12 throws rather than becoming "12". Number
    /// keys must be numbers: "Pinball": "5" throws.
    /// </summary>
    public EventPinballMain(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = _json["UIPanel"];  }
        { if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = _json["InfoPanel"];  }
        { if(!_json["Scene"].IsString) { throw new Bright.Serialization.SerializationException(); }  Scene = _json["Scene"];  }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = _json["Icon"];  }
        { var __json0 = _json["Addressable"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Addressable = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = __e0;  Addressable.Add(__v0); }   }
        { if(!_json["Atlas"].IsString) { throw new Bright.Serialization.SerializationException(); }  Atlas = _json["Atlas"];  }
        { if(!_json["Bgm"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bgm = _json["Bgm"];  }
        { if(!_json["Pinball"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Pinball = (int)_json["Pinball"];  }
        { if(!_json["SpinRequire"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpinRequire = (int)_json["SpinRequire"];  }
        { var __json0 = _json["SpinMag"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } SpinMag = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  SpinMag.Add(__v0); }   }
        { var __json0 = _json["CameraPosition"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } CameraPosition = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  CameraPosition.Add(__v0); }   }
        { if(!_json["CameraSize"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CameraSize = (float)_json["CameraSize"];  }
        { if(!_json["InitialLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitialLuck = (int)_json["InitialLuck"];  }
        { var __json0 = _json["GuidanceGroupList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } GuidanceGroupList = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = __e0;  GuidanceGroupList.Add(__v0); }   }
        // Set last, so it is non-null only when every field above parsed without error.
        json = _json;
    }

    /// <summary>
    /// Copies arguments straight into the properties with no checks. Null strings and null lists
    /// are accepted, and lists are kept by reference rather than copied.
    /// </summary>
    public EventPinballMain(int ID, string UIPanel, string InfoPanel, string Scene, string Icon, System.Collections.Generic.List<string> Addressable, string Atlas, string Bgm, int Pinball, int SpinRequire, System.Collections.Generic.List<int> SpinMag, System.Collections.Generic.List<float> CameraPosition, float CameraSize, int InitialLuck, System.Collections.Generic.List<string> GuidanceGroupList ) 
    {
        this.ID = ID;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.Scene = Scene;
        this.Icon = Icon;
        this.Addressable = Addressable;
        this.Atlas = Atlas;
        this.Bgm = Bgm;
        this.Pinball = Pinball;
        this.SpinRequire = SpinRequire;
        this.SpinMag = SpinMag;
        this.CameraPosition = CameraPosition;
        this.CameraSize = CameraSize;
        this.InitialLuck = InitialLuck;
        this.GuidanceGroupList = GuidanceGroupList;
    }

    /// <summary>
    /// Thin static wrapper around the JSON constructor, with the same failure behaviour.
    /// </summary>
    public static EventPinballMain DeserializeEventPinballMain(SimpleJSON.JSONNode _json)
    {
        return new EventPinballMain(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    ///主界面
    /// </summary>
    public string UIPanel { get; private set; }
    /// <summary>
    ///信息弹窗界面
    /// </summary>
    public string InfoPanel { get; private set; }
    /// <summary>
    ///场景节点
    /// </summary>
    public string Scene { get; private set; }
    /// <summary>
    ///活动图标
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    ///动态加载资源
    /// </summary>
    public System.Collections.Generic.List<string> Addressable { get; private set; }
    /// <summary>
    ///图集
    /// </summary>
    public string Atlas { get; private set; }
    /// <summary>
    /// Carries no summary of its own; like the other string fields it must come from a JSON string.
    /// </summary>
    public string Bgm { get; private set; }
    /// <summary>
    ///货币ID
    /// </summary>
    public int Pinball { get; private set; }
    /// <summary>
    ///转动过关次数
    /// </summary>
    public int SpinRequire { get; private set; }
    /// <summary>
    ///玩家转动力
    /// </summary>
    public System.Collections.Generic.List<int> SpinMag { get; private set; }
    /// <summary>
    /// Its length comes straight from the data; nothing here fixes it to a particular count.
    /// </summary>
    public System.Collections.Generic.List<float> CameraPosition { get; private set; }
    public float CameraSize { get; private set; }
    public int InitialLuck { get; private set; }
    public System.Collections.Generic.List<string> GuidanceGroupList { get; private set; }
    public const int __ID__ = 1234201107;
    /// <summary>
    /// Returns the __ID__ constant above, the same value for every instance.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: this type looks up nothing in _tables.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty: the translator is never invoked, so all string fields keep their parsed text.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Concatenates fields in declaration order, with a comma after each. String fields appear
    /// without quotes, and a null string from the value constructor prints as empty text under C#
    /// concatenation rules.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "Scene:" + Scene + ","
        + "Icon:" + Icon + ","
        + "Addressable:" + Bright.Common.StringUtil.CollectionToString(Addressable) + ","
        + "Atlas:" + Atlas + ","
        + "Bgm:" + Bgm + ","
        + "Pinball:" + Pinball + ","
        + "SpinRequire:" + SpinRequire + ","
        + "SpinMag:" + Bright.Common.StringUtil.CollectionToString(SpinMag) + ","
        + "CameraPosition:" + Bright.Common.StringUtil.CollectionToString(CameraPosition) + ","
        + "CameraSize:" + CameraSize + ","
        + "InitialLuck:" + InitialLuck + ","
        + "GuidanceGroupList:" + Bright.Common.StringUtil.CollectionToString(GuidanceGroupList) + ","
        + "}";
    }
}
}
