/*
 * Turns one map's configuration node into a record covering the scene's look, fish tuning factors,
 * swimming-area and camera limits, download packages, several id lists, drop entries and point
 * thresholds. The JSON constructor checks each key's JSON kind in declaration order and throws a
 * SerializationException at the first mismatch. Each DropFishList element is handed to
 * FishItemList to build. After construction, Resolve and TranslateText reach only into those
 * nested FishItemList entries, and TranslateText also replaces Name through its localization key.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class MapData :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Source node, set only by the JSON constructor; null for records built field by field.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public MapData(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // The value must be a JSON boolean; a number such as 0 or 1 fails the check and throws.
        if (!_json["IsABTest"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  IsABTest = _json["IsABTest"];
        { if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Name_l10n_key = _json["Name"]["key"]; if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Name = _json["Name"]["text"]; }
        // The number goes through AsInt and is then cast straight to SceneBrightness. A C# enum
        // cast does not check that the value is a defined member, so an unknown integer is kept as
        // it is. WaterType below is handled the same way.
        if (!_json["Brightness"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Brightness = (SceneBrightness)_json["Brightness"].AsInt;
        if (!_json["WaterType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WaterType = (SceneWaterType)_json["WaterType"].AsInt;
        if (!_json["AquariumBg"].IsString) { throw new Bright.Serialization.SerializationException(); }  AquariumBg = _json["AquariumBg"];
        if (!_json["AquariumPrefab"].IsString) { throw new Bright.Serialization.SerializationException(); }  AquariumPrefab = _json["AquariumPrefab"];
        if (!_json["Bg"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bg = _json["Bg"];
        if (!_json["BGM"].IsString) { throw new Bright.Serialization.SerializationException(); }  BGM = _json["BGM"];
        if (!_json["LevelRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LevelRequired = (int)_json["LevelRequired"];
        if (!_json["FishBuff"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  this.FishBuff = (int)_json["FishBuff"];
        // FishHPMag, EscapeDistanceMag and EscapeSpeedMag are read as floats. Nothing here rejects
        // zero, negative or very large values.
        if (!_json["FishHPMag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishHPMag = (float)_json["FishHPMag"];
        if (!_json["EscapeDistanceMag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EscapeDistanceMag = (float)_json["EscapeDistanceMag"];
        if (!_json["EscapeSpeedMag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EscapeSpeedMag = (float)_json["EscapeSpeedMag"];
        if (!_json["EnvName"].IsString) { throw new Bright.Serialization.SerializationException(); }  EnvName = _json["EnvName"];
        if (!_json["Splines"].IsString) { throw new Bright.Serialization.SerializationException(); }  Splines = _json["Splines"];
        { if(!_json["SwimmingAreaX"].IsArray) { throw new Bright.Serialization.SerializationException(); } SwimmingAreaX = new System.Collections.Generic.List<float>(_json["SwimmingAreaX"].Count); foreach(SimpleJSON.JSONNode __e in _json["SwimmingAreaX"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  float __v;  __v = (float)__e;  SwimmingAreaX.Add(__v); }   }
        { if(!_json["SwimmingAreaZ"].IsArray) { throw new Bright.Serialization.SerializationException(); } SwimmingAreaZ = new System.Collections.Generic.List<float>(_json["SwimmingAreaZ"].Count); foreach(SimpleJSON.JSONNode __e in _json["SwimmingAreaZ"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  float __v;  __v = (float)__e;  SwimmingAreaZ.Add(__v); }   }
        // Both angles are taken as floats with no range check.
        if (!_json["CameraMaxAngle"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CameraMaxAngle = (float)_json["CameraMaxAngle"];
        if (!_json["FishMaxAngle"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishMaxAngle = (float)_json["FishMaxAngle"];
        if (!_json["InitWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitWeight = (int)_json["InitWeight"];
        { if(!_json["DownloadPkg"].IsArray) { throw new Bright.Serialization.SerializationException(); } DownloadPkg = new System.Collections.Generic.List<string>(_json["DownloadPkg"].Count); foreach(SimpleJSON.JSONNode __e in _json["DownloadPkg"].Children) { if (!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  string __v;  __v = __e;  DownloadPkg.Add(__v); }   }
        { if(!_json["BombList"].IsArray) { throw new Bright.Serialization.SerializationException(); } BombList = new System.Collections.Generic.List<int>(_json["BombList"].Count); foreach(SimpleJSON.JSONNode __e in _json["BombList"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  BombList.Add(__v); }   }
        { if(!_json["fishList"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishList = new System.Collections.Generic.List<int>(_json["fishList"].Count); foreach(SimpleJSON.JSONNode __e in _json["fishList"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  FishList.Add(__v); }   }
        { if(!_json["DropFishList"].IsArray) { throw new Bright.Serialization.SerializationException(); } DropFishList = new System.Collections.Generic.List<cfg.FishItemList>(_json["DropFishList"].Count); foreach(SimpleJSON.JSONNode __e in _json["DropFishList"].Children) { if (!__e.IsObject) { throw new Bright.Serialization.SerializationException(); }  cfg.FishItemList __v;  __v = cfg.FishItemList.DeserializeFishItemList(__e);  DropFishList.Add(__v); }   }
        { if(!_json["FishCardItemList"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishCardItemList = new System.Collections.Generic.List<int>(_json["FishCardItemList"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishCardItemList"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  FishCardItemList.Add(__v); }   }
        { if(!_json["FishCardList"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishCardList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json["FishCardList"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishCardList"].Children) { if(!__e.IsArray) { throw new Bright.Serialization.SerializationException(); }  System.Collections.Generic.List<int> __v_e = new System.Collections.Generic.List<int>(__e.Count); foreach(SimpleJSON.JSONNode __e2 in __e.Children) { if (!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v_e_e;  __v_e_e = (int)__e2;  __v_e.Add(__v_e_e); }  FishCardList.Add(__v_e); } }
        { if(!_json["PointsRequire"].IsArray) { throw new Bright.Serialization.SerializationException(); } PointsRequire = new System.Collections.Generic.List<int>(_json["PointsRequire"].Count); foreach(SimpleJSON.JSONNode __e in _json["PointsRequire"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  PointsRequire.Add(__v); }   }
        { if(!_json["PointsReward"].IsArray) { throw new Bright.Serialization.SerializationException(); } PointsReward = new System.Collections.Generic.List<int>(_json["PointsReward"].Count); foreach(SimpleJSON.JSONNode __e in _json["PointsReward"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  PointsReward.Add(__v); }   }
        // The JSON key must be spelled exactly "ConstrutionCost", matching the property; any other
        // spelling reads a missing key and throws.
        if (!_json["ConstrutionCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ConstrutionCost = (int)_json["ConstrutionCost"];
       // Stored only once every field, including all the nested lists, has passed its check.
       json = _json;
    }

    /// <summary>
    /// Keeps every list reference passed in rather than copying it. It leaves json null and never
    /// sets Name_l10n_key, so TranslateText would then pass null as the key. The lowercase
    /// parameter fishList is stored into FishList.
    /// </summary>
    public MapData(int ID, bool IsABTest, string Name, cfg.SceneBrightness Brightness, cfg.SceneWaterType WaterType, string AquariumBg, string AquariumPrefab, string Bg, string BGM, int LevelRequired, int FishBuff, float FishHPMag, float EscapeDistanceMag, float EscapeSpeedMag, string EnvName, string Splines, List<float> SwimmingAreaX, List<float> SwimmingAreaZ, float CameraMaxAngle, float FishMaxAngle, int InitWeight, List<string> DownloadPkg, List<int> BombList, List<int> fishList, List<cfg.FishItemList> DropFishList, List<int> FishCardItemList, List<List<int>> FishCardList, List<int> PointsRequire, List<int> PointsReward, int ConstrutionCost ) 
    {
        this.ID = ID;
        this.IsABTest = IsABTest;
        this.Name = Name;
        this.Brightness = Brightness;
        this.WaterType = WaterType;
        this.AquariumBg = AquariumBg;
        this.AquariumPrefab = AquariumPrefab;
        this.Bg = Bg;
        this.BGM = BGM;
        this.LevelRequired = LevelRequired;
        this.FishBuff = FishBuff;
        this.FishHPMag = FishHPMag;
        this.EscapeDistanceMag = EscapeDistanceMag;
        this.EscapeSpeedMag = EscapeSpeedMag;
        this.EnvName = EnvName;
        this.Splines = Splines;
        this.SwimmingAreaX = SwimmingAreaX;
        this.SwimmingAreaZ = SwimmingAreaZ;
        this.CameraMaxAngle = CameraMaxAngle;
        this.FishMaxAngle = FishMaxAngle;
        this.InitWeight = InitWeight;
        this.DownloadPkg = DownloadPkg;
        this.BombList = BombList;
        this.FishList = fishList;
        this.DropFishList = DropFishList;
        this.FishCardItemList = FishCardItemList;
        this.FishCardList = FishCardList;
        this.PointsRequire = PointsRequire;
        this.PointsReward = PointsReward;
        this.ConstrutionCost = ConstrutionCost;
    }

    /// <summary>
    /// Static entry point that only forwards to the JSON constructor.
    /// </summary>
    public static MapData DeserializeMapData(SimpleJSON.JSONNode _json)
    {
        return new cfg.MapData(_json);
    }

    public int ID { get; private set; }
    public bool IsABTest { get; private set; }
    /// <summary>
    /// Starts as the "text" member of the nested "Name" object; TranslateText may later replace it.
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// Get-only, so only a constructor can assign it. It is read from the "key" member of the
    /// nested "Name" object, and both "key" and "text" must be strings. For example,
    /// {"key":"k","text":"t"} gives key "k" and Name "t".
    /// </summary>
    public string Name_l10n_key { get; }
    public cfg.SceneBrightness Brightness { get; private set; }
    public cfg.SceneWaterType WaterType { get; private set; }
    public string AquariumBg { get; private set; }
    public string AquariumPrefab { get; private set; }
    public string Bg { get; private set; }
    public string BGM { get; private set; }
    public int LevelRequired { get; private set; }
    public int FishBuff { get; private set; }
    public float FishHPMag { get; private set; }
    public float EscapeDistanceMag { get; private set; }
    public float EscapeSpeedMag { get; private set; }
    public string EnvName { get; private set; }
    public string Splines { get; private set; }
    /// <summary>
    /// SwimmingAreaX and SwimmingAreaZ may hold any number of floats. The constructor only requires
    /// every element to be a number and never compares the two lengths.
    /// </summary>
    public System.Collections.Generic.List<float> SwimmingAreaX { get; private set; }
    public System.Collections.Generic.List<float> SwimmingAreaZ { get; private set; }
    public float CameraMaxAngle { get; private set; }
    public float FishMaxAngle { get; private set; }
    public int InitWeight { get; private set; }
    /// <summary>
    /// Every element must be a JSON string; an empty array gives an empty list, not null.
    /// </summary>
    public System.Collections.Generic.List<string> DownloadPkg { get; private set; }
    public System.Collections.Generic.List<int> BombList { get; private set; }
    /// <summary>
    /// Filled from the JSON key "fishList" with a lowercase f. A node that spells it "FishList"
    /// instead fails the IsArray check and throws.
    /// </summary>
    public System.Collections.Generic.List<int> FishList { get; private set; }
    /// <summary>
    /// Every element must be a JSON object and is built by FishItemList.DeserializeFishItemList.
    /// These are the only nested entries that Resolve and TranslateText descend into.
    /// </summary>
    public System.Collections.Generic.List<cfg.FishItemList> DropFishList { get; private set; }
    public System.Collections.Generic.List<int> FishCardItemList { get; private set; }
    /// <summary>
    /// Each outer element must itself be an array of numbers. For example, [[1,2],[3]] yields two
    /// inner lists holding 2 and 1 items, and an inner [] yields an empty list.
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> FishCardList { get; private set; }
    /// <summary>
    /// PointsRequire and PointsReward are read independently; their lengths are not compared.
    /// </summary>
    public System.Collections.Generic.List<int> PointsRequire { get; private set; }
    public System.Collections.Generic.List<int> PointsReward { get; private set; }
    public int ConstrutionCost { get; private set; }
    public const int __ID__ = -1794075898;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Calls Resolve on each DropFishList entry, skipping null entries through ?. The other id
    /// lists stay raw integers and are not looked up. A null DropFishList, possible only through
    /// the field-wise constructor, would throw in the foreach.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var _e in DropFishList) { _e?.Resolve(_tables); }
    }

    /// <summary>
    /// The translator receives (key, current text), and its return value replaces Name. For
    /// example, translator("k","t") returning "Lake" sets Name to "Lake". A second call passes the
    /// already-translated Name as the second argument. The nested drop entries are translated after
    /// Name.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Name = translator(Name_l10n_key, Name);
        foreach(var _e in DropFishList) { _e?.TranslateText(translator); }
    }

    /// <summary>
    /// Prints every property except Name_l10n_key, with enum fields shown through their own
    /// ToString. A trailing comma follows the last field as well.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "IsABTest:" + IsABTest + ","
        + "Name:" + Name + ","
        + "Brightness:" + Brightness + ","
        + "WaterType:" + WaterType + ","
        + "AquariumBg:" + AquariumBg + ","
        + "AquariumPrefab:" + AquariumPrefab + ","
        + "Bg:" + Bg + ","
        + "BGM:" + BGM + ","
        + "LevelRequired:" + LevelRequired + ","
        + "FishBuff:" + FishBuff + ","
        + "FishHPMag:" + FishHPMag + ","
        + "EscapeDistanceMag:" + EscapeDistanceMag + ","
        + "EscapeSpeedMag:" + EscapeSpeedMag + ","
        + "EnvName:" + EnvName + ","
        + "Splines:" + Splines + ","
        + "SwimmingAreaX:" + Bright.Common.StringUtil.CollectionToString(SwimmingAreaX) + ","
        + "SwimmingAreaZ:" + Bright.Common.StringUtil.CollectionToString(SwimmingAreaZ) + ","
        + "CameraMaxAngle:" + CameraMaxAngle + ","
        + "FishMaxAngle:" + FishMaxAngle + ","
        + "InitWeight:" + InitWeight + ","
        + "DownloadPkg:" + Bright.Common.StringUtil.CollectionToString(DownloadPkg) + ","
        + "BombList:" + Bright.Common.StringUtil.CollectionToString(BombList) + ","
        + "FishList:" + Bright.Common.StringUtil.CollectionToString(FishList) + ","
        + "DropFishList:" + Bright.Common.StringUtil.CollectionToString(DropFishList) + ","
        + "FishCardItemList:" + Bright.Common.StringUtil.CollectionToString(FishCardItemList) + ","
        + "FishCardList:" + Bright.Common.StringUtil.CollectionToString(FishCardList) + ","
        + "PointsRequire:" + Bright.Common.StringUtil.CollectionToString(PointsRequire) + ","
        + "PointsReward:" + Bright.Common.StringUtil.CollectionToString(PointsReward) + ","
        + "ConstrutionCost:" + ConstrutionCost + ","
        + "}";
    }
}
}
