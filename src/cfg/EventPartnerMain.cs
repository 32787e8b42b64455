/*
 * Reads the main record of the partner event from JSON: display and asset strings, wheel settings,
 * stage progress lists, a final reward and the integers in ComponentList. The JSON constructor
 * checks each field in declaration order, throwing SerializationException at the first value of
 * the wrong JSON kind. DeserializeEventPartnerMain forwards to that constructor. The wheel lists
 * SpinMag, SpinWeight, SpinPoint and SpinBg, and the stage lists StagePoint and StageReward, are
 * read independently. Their lengths are never compared, so any index-by-index pairing is left to
 * the code that reads them. ToString joins all seventeen properties into one line.
 */
namespace cfg
{
/// <summary>
/// 好伙伴活动主表
/// </summary>
public sealed class EventPartnerMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Source node, assigned only after all fields have parsed; null when the field-wise
    /// constructor was used.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// UIPanel, InfoPanel, Icon, Addressable, Atlas and Bgm must be JSON strings, and WheelTicket,
    /// SpinRequire and Reward must be numbers. SpinBg must be an array of strings and the other six
    /// lists arrays of numbers. For example, "SpinWeight": [50, 30, 20] yields a three-element
    /// list, while [50, "30"] throws because the second item is a string. Weights are stored as
    /// read, with no check on their sum or sign.
    /// </summary>
    public EventPartnerMain(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];   }
        { if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = (string)_json["UIPanel"];   }
        { if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"];   }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];   }
        { if(!_json["Addressable"].IsString) { throw new Bright.Serialization.SerializationException(); }  Addressable = (string)_json["Addressable"];   }
        { if(!_json["Atlas"].IsString) { throw new Bright.Serialization.SerializationException(); }  Atlas = (string)_json["Atlas"];   }
        { if(!_json["Bgm"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bgm = (string)_json["Bgm"];   }
        { if(!_json["WheelTicket"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WheelTicket = (int)_json["WheelTicket"];   }
        { if(!_json["SpinRequire"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpinRequire = (int)_json["SpinRequire"];   }
        { var _json1 = _json["SpinMag"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } SpinMag = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; SpinMag.Add(__v); }   }
        { var _json1 = _json["SpinWeight"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } SpinWeight = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; SpinWeight.Add(__v); }   }
        { var _json1 = _json["SpinPoint"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } SpinPoint = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; SpinPoint.Add(__v); }   }
        { var _json1 = _json["SpinBg"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } SpinBg = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v; if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); } __v = (string)__e; SpinBg.Add(__v); }   }
        { var _json1 = _json["StagePoint"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } StagePoint = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; StagePoint.Add(__v); }   }
        { var _json1 = _json["StageReward"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } StageReward = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; StageReward.Add(__v); }   }
        { if(!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"];   }
        { var _json1 = _json["ComponentList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ComponentList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; ComponentList.Add(__v); }   }
   // Stored last, so a node is kept only for an object that parsed completely.
   json = _json;

    }

    /// <summary>
    /// Stores each argument without kind checks; lists are kept by reference, not copied, and json
    /// stays null.
    /// </summary>
    public EventPartnerMain(int ID, string UIPanel, string InfoPanel, string Icon, string Addressable, string Atlas, string Bgm, int WheelTicket, int SpinRequire, System.Collections.Generic.List<int> SpinMag, System.Collections.Generic.List<int> SpinWeight, System.Collections.Generic.List<int> SpinPoint, System.Collections.Generic.List<string> SpinBg, System.Collections.Generic.List<int> StagePoint, System.Collections.Generic.List<int> StageReward, int Reward, System.Collections.Generic.List<int> ComponentList ) 
    {
        this.ID = ID;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.Icon = Icon;
        this.Addressable = Addressable;
        this.Atlas = Atlas;
        this.Bgm = Bgm;
        this.WheelTicket = WheelTicket;
        this.SpinRequire = SpinRequire;
        // SpinMag, SpinWeight, SpinPoint and SpinBg are taken as given, with no length check
        // between them.
        this.SpinMag = SpinMag;
        this.SpinWeight = SpinWeight;
        this.SpinPoint = SpinPoint;
        this.SpinBg = SpinBg;
        // StagePoint and StageReward are likewise stored without checking that their lengths
        // match.
        this.StagePoint = StagePoint;
        this.StageReward = StageReward;
        this.Reward = Reward;
        this.ComponentList = ComponentList;
    }

    /// <summary>
    /// Thin wrapper over the JSON constructor, throwing the same exceptions.
    /// </summary>
    public static EventPartnerMain DeserializeEventPartnerMain(SimpleJSON.JSONNode _json)
    {
        return new EventPartnerMain(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 打开的UI面板
    /// </summary>
    public string UIPanel { get; private set; }
    /// <summary>
    /// 打开的UI面板
    /// </summary>
    public string InfoPanel { get; private set; }
    /// <summary>
    /// 显示图标
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 资源地址
    /// </summary>
    public string Addressable { get; private set; }
    /// <summary>
    /// #图集路径
    /// </summary>
    public string Atlas { get; private set; }
    /// <summary>
    /// #活动专属BGM资源ID
    /// </summary>
    public string Bgm { get; private set; }
    /// <summary>
    /// 转盘道具
    /// </summary>
    public int WheelTicket { get; private set; }
    /// <summary>
    /// 转盘单词抽奖所需点数
    /// </summary>
    public int SpinRequire { get; private set; }
    /// <summary>
    /// 转盘挡位数值
    /// </summary>
    public System.Collections.Generic.List<int> SpinMag { get; private set; }
    /// <summary>
    /// 转盘挡位该点数的概率权重
    /// </summary>
    public System.Collections.Generic.List<int> SpinWeight { get; private set; }
    /// <summary>
    /// 转盘挡位对应点数
    /// </summary>
    public System.Collections.Generic.List<int> SpinPoint { get; private set; }
    /// <summary>
    /// 转盘挡位奖励背景图
    /// </summary>
    public System.Collections.Generic.List<string> SpinBg { get; private set; }
    /// <summary>
    /// ipboard进度奖励点数
    /// </summary>
    public System.Collections.Generic.List<int> StagePoint { get; private set; }
    /// <summary>
    /// ipboard对应点数奖励
    /// </summary>
    public System.Collections.Generic.List<int> StageReward { get; private set; }
    /// <summary>
    /// 全完成奖励
    /// </summary>
    public int Reward { get; private set; }
    /// <summary>
    /// 小活动类型
    /// </summary>
    public System.Collections.Generic.List<int> ComponentList { get; private set; }
    

    public const int __ID__ = -364943417;
    /// <summary>
    /// Returns the __ID__ constant.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty body: the tables dictionary is not read and nothing changes.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Empty body: the class has no localization-key property, so the translator is never called.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each of the seventeen fields is followed by a comma, so the text ends ",}". With ID 3 it
        // starts "{ ID:3,UIPanel:". List fields go through CollectionToString, and a null string
        // appears as nothing.
        return "{ "
        + "ID:" + ID + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "Icon:" + Icon + ","
        + "Addressable:" + Addressable + ","
        + "Atlas:" + Atlas + ","
        + "Bgm:" + Bgm + ","
        + "WheelTicket:" + WheelTicket + ","
        + "SpinRequire:" + SpinRequire + ","
        + "SpinMag:" + Bright.Common.StringUtil.CollectionToString(SpinMag) + ","
        + "SpinWeight:" + Bright.Common.StringUtil.CollectionToString(SpinWeight) + ","
        + "SpinPoint:" + Bright.Common.StringUtil.CollectionToString(SpinPoint) + ","
        + "SpinBg:" + Bright.Common.StringUtil.CollectionToString(SpinBg) + ","
        + "StagePoint:" + Bright.Common.StringUtil.CollectionToString(StagePoint) + ","
        + "StageReward:" + Bright.Common.StringUtil.CollectionToString(StageReward) + ","
        + "Reward:" + Reward + ","
        + "ComponentList:" + Bright.Common.StringUtil.CollectionToString(ComponentList) + ","
        + "}";
    }
}

}
