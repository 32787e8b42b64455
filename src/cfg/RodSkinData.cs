/*
 * Holds one rod skin configuration row: its model and avatar names, its localized name and
 * description, fishing and display scaling, display position and rotation lists, audio cue names
 * and effect names. The JSON constructor checks each field's JSON type and throws
 * SerializationException on the first mismatch, so every field of a built object is set. The
 * positional constructor just stores the values it is given. After loading, TranslateText can
 * replace Name and Desc with translated text, using the localization keys captured during JSON
 * parsing. Resolve does nothing because no field refers to another table.
 */
namespace cfg
{
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Sealed config bean; GetTypeId returns the __ID__ constant declared below.
/// </summary>
public sealed class RodSkinData :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads fields in declaration order. A field that is absent or has the wrong JSON type fails
    /// its Is check and aborts construction with SerializationException. Array fields are copied
    /// element by element into a new list sized to the array's Count, and each element is
    /// type-checked. For example, DisplayPosition [0, 1.5, -2] gives a three-item float list. List
    /// lengths are not checked, so a position with two or four numbers loads without error.
    /// </summary>
    public RodSkinData(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; 
        if(!_json["Quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_json["Quality"]; 
        if(!_json["Fbx"].IsString) { throw new SerializationException(); }  Fbx = (string)_json["Fbx"]; 
        if(!_json["Avatar"].IsString) { throw new SerializationException(); }  Avatar = (string)_json["Avatar"]; 
        // Name and Desc come from nested objects of the form {key, text}. The key is kept for
        // TranslateText, and the text becomes the initial value of the property.
        if(!_json["Name"]["key"].IsString) { throw new SerializationException(); }  Name_l10n_key = (string)_json["Name"]["key"]; 
        if(!_json["Name"]["text"].IsString) { throw new SerializationException(); }  Name = (string)_json["Name"]["text"]; 
        if(!_json["Desc"]["key"].IsString) { throw new SerializationException(); }  Desc_l10n_key = (string)_json["Desc"]["key"]; 
        if(!_json["Desc"]["text"].IsString) { throw new SerializationException(); }  Desc = (string)_json["Desc"]["text"]; 
        // Read as float, so a JSON integer such as 2 passes IsNumber and becomes 2.0f.
        if(!_json["FishingScale"].IsNumber) { throw new SerializationException(); }  FishingScale = (float)_json["FishingScale"]; 
        { if(!_json["DisplayPosition"].IsArray) { throw new SerializationException(); } DisplayPosition = new System.Collections.Generic.List<float>(_json["DisplayPosition"].Count); foreach(var _e in _json["DisplayPosition"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; DisplayPosition.Add(_v); }   }
        { if(!_json["DisplayRotation"].IsArray) { throw new SerializationException(); } DisplayRotation = new System.Collections.Generic.List<float>(_json["DisplayRotation"].Count); foreach(var _e in _json["DisplayRotation"].Children) { float _v; if(!_e.IsNumber) { throw new SerializationException(); } _v=(float)_e; DisplayRotation.Add(_v); }   }
        if(!_json["DisplayScale"].IsNumber) { throw new SerializationException(); }  DisplayScale = (float)_json["DisplayScale"]; 
        if(!_json["ComboIntoAudio"].IsString) { throw new SerializationException(); }  ComboIntoAudio = (string)_json["ComboIntoAudio"]; 
        if(!_json["ComboLoopAudio"].IsString) { throw new SerializationException(); }  ComboLoopAudio = (string)_json["ComboLoopAudio"]; 
        if(!_json["ComboOutAudio"].IsString) { throw new SerializationException(); }  ComboOutAudio = (string)_json["ComboOutAudio"]; 
        if(!_json["LineAudio"].IsString) { throw new SerializationException(); }  LineAudio = (string)_json["LineAudio"]; 
        if(!_json["ReelingAudio"].IsString) { throw new SerializationException(); }  ReelingAudio = (string)_json["ReelingAudio"]; 
        if(!_json["NotReelingAudio"].IsString) { throw new SerializationException(); }  NotReelingAudio = (string)_json["NotReelingAudio"]; 
        if(!_json["ThrowingAudio"].IsString) { throw new SerializationException(); }  ThrowingAudio = (string)_json["ThrowingAudio"]; 
        if(!_json["MaxComboTip"].IsString) { throw new SerializationException(); }  MaxComboTip = (string)_json["MaxComboTip"]; 
        if(!_json["MaxComboFx"].IsString) { throw new SerializationException(); }  MaxComboFx = (string)_json["MaxComboFx"]; 
        { if(!_json["PiercingSuccessFx"].IsArray) { throw new SerializationException(); } PiercingSuccessFx = new System.Collections.Generic.List<string>(_json["PiercingSuccessFx"].Count); foreach(var _e in _json["PiercingSuccessFx"].Children) { string _v; if(!_e.IsString) { throw new SerializationException(); } _v=(string)_e; PiercingSuccessFx.Add(_v); }   }
// The raw node stays reachable through the public json field. Only this constructor sets it, so
// objects built positionally have json null.
json = _json; 
    }

    /// <summary>
    /// Stores the given values directly and keeps the list references passed in. The localization
    /// keys are not parameters, so Name_l10n_key and Desc_l10n_key stay null and json is not set.
    /// </summary>
    public RodSkinData(int ID, int Quality, string Fbx, string Avatar, string Name, string Desc, float FishingScale, System.Collections.Generic.List<float> DisplayPosition, System.Collections.Generic.List<float> DisplayRotation, float DisplayScale, string ComboIntoAudio, string ComboLoopAudio, string ComboOutAudio, string LineAudio, string ReelingAudio, string NotReelingAudio, string ThrowingAudio, string MaxComboTip, string MaxComboFx, System.Collections.Generic.List<string> PiercingSuccessFx ) 
    {
        this.ID = ID;
        this.Quality = Quality;
        this.Fbx = Fbx;
        this.Avatar = Avatar;
        this.Name = Name;
        this.Desc = Desc;
        this.FishingScale = FishingScale;
        this.DisplayPosition = DisplayPosition;
        this.DisplayRotation = DisplayRotation;
        this.DisplayScale = DisplayScale;
        this.ComboIntoAudio = ComboIntoAudio;
        this.ComboLoopAudio = ComboLoopAudio;
        this.ComboOutAudio = ComboOutAudio;
        this.LineAudio = LineAudio;
        this.ReelingAudio = ReelingAudio;
        this.NotReelingAudio = NotReelingAudio;
        this.ThrowingAudio = ThrowingAudio;
        this.MaxComboTip = MaxComboTip;
        this.MaxComboFx = MaxComboFx;
        this.PiercingSuccessFx = PiercingSuccessFx;
    }

    /// <summary>
    /// Static factory that wraps the JSON constructor and throws the same exceptions.
    /// </summary>
    public static RodSkinData DeserializeRodSkinData(JSONNode _json)
    {
        return new cfg.RodSkinData(_json);
    }

    /// <summary>
    /// rod ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 品质
    /// </summary>
    public int Quality { get; private set; }
    /// <summary>
    /// Fbx名字
    /// </summary>
    public string Fbx { get; private set; }
    /// <summary>
    /// 美术用Avatar
    /// </summary>
    public string Avatar { get; private set; }
    /// <summary>
    /// __name__
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// Get-only, so it can be assigned only inside a constructor; the JSON constructor is the one
    /// that sets it.
    /// </summary>
    public string Name_l10n_key { get;}
    /// <summary>
    /// __desc__
    /// </summary>
    public string Desc { get; private set; }
    public string Desc_l10n_key { get;}
    /// <summary>
    /// 钓鱼环节的缩放
    /// </summary>
    public float FishingScale { get; private set; }
    /// <summary>
    /// 显示位置
    /// </summary>
    public System.Collections.Generic.List<float> DisplayPosition { get; private set; }
    /// <summary>
    /// 显示旋转
    /// </summary>
    public System.Collections.Generic.List<float> DisplayRotation { get; private set; }
    /// <summary>
    /// 显示缩放
    /// </summary>
    public float DisplayScale { get; private set; }
    /// <summary>
    /// 液化进入音效
    /// </summary>
    public string ComboIntoAudio { get; private set; }
    /// <summary>
    /// 液化循环音效
    /// </summary>
    public string ComboLoopAudio { get; private set; }
    /// <summary>
    /// 液化退出音效
    /// </summary>
    public string ComboOutAudio { get; private set; }
    /// <summary>
    /// 鱼线音频
    /// </summary>
    public string LineAudio { get; private set; }
    /// <summary>
    /// 搅鱼线收紧时
    /// </summary>
    public string ReelingAudio { get; private set; }
    /// <summary>
    /// 搅鱼线未收紧时
    /// </summary>
    public string NotReelingAudio { get; private set; }
    /// <summary>
    /// 收竿,抛竿
    /// </summary>
    public string ThrowingAudio { get; private set; }
    /// <summary>
    /// 满连点时显示的提示
    /// </summary>
    public string MaxComboTip { get; private set; }
    /// <summary>
    /// 满连点和重击特效
    /// </summary>
    public string MaxComboFx { get; private set; }
    /// <summary>
    /// 每次重击获得
    /// </summary>
    public System.Collections.Generic.List<string> PiercingSuccessFx { get; private set; }
    
      public override int GetTypeId() => __ID__;


      public const int __ID__ = 191648142;
      /// <summary>
      /// Builds a one-line debug string of every field except the localization keys and json. Lists
      /// are rendered through StringUtil.CollectionToString, and every entry, including the last,
      /// is followed by a comma.
      /// </summary>
      public override string ToString()
      {
          return "{ "
      + "ID:" + ID + ","
      + "Quality:" + Quality + ","
      + "Fbx:" + Fbx + ","
      + "Avatar:" + Avatar + ","
      + "Name:" + Name + ","
      + "Desc:" + Desc + ","
      + "FishingScale:" + FishingScale + ","
      + "DisplayPosition:" + Bright.Common.StringUtil.CollectionToString(DisplayPosition) + ","
      + "DisplayRotation:" + Bright.Common.StringUtil.CollectionToString(DisplayRotation) + ","
      + "DisplayScale:" + DisplayScale + ","
      + "ComboIntoAudio:" + ComboIntoAudio + ","
      + "ComboLoopAudio:" + ComboLoopAudio + ","
      + "ComboOutAudio:" + ComboOutAudio + ","
      + "LineAudio:" + LineAudio + ","
      + "ReelingAudio:" + ReelingAudio + ","
      + "NotReelingAudio:" + NotReelingAudio + ","
      + "ThrowingAudio:" + ThrowingAudio + ","
      + "MaxComboTip:" + MaxComboTip + ","
      + "MaxComboFx:" + MaxComboFx + ","
      + "PiercingSuccessFx:" + Bright.Common.StringUtil.CollectionToString(PiercingSuccessFx) + ","
      + "}";
      }

      /// <summary>
      /// No field references rows of other tables, so there is nothing to link.
      /// </summary>
      public void Resolve(Dictionary<string, object> _tables)
      {
      }

      /// <summary>
      /// The translator receives (key, current text), and its return value replaces the text.
      /// Calling this again passes the already translated text as the second argument, while the
      /// key stays the same.
      /// </summary>
      public void TranslateText(System.Func<string, string, string> translator)
      {
        Name = translator(Name_l10n_key, Name);
        Desc = translator(Desc_l10n_key, Desc);
      }
      public JSONNode json;
    }
}
