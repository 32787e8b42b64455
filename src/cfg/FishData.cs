/*
 * Builds one read-only fish configuration record from a SimpleJSON node, checking each field's
 * JSON kind before reading it and throwing SerializationException at the first mismatch. It reads
 * scalars, enums, two localized texts, three numeric lists, a list of FishSkill records and one
 * extra FishSkill, and builds the nested skills through FishSkill.DeserializeFishSkill. After
 * construction, Resolve and TranslateText pass the same table map or translator on to the nested
 * skills. TranslateText also rewrites Name and Story. A second constructor takes every value
 * directly and skips JSON and validation.
 */
namespace cfg
{
public sealed class FishData :  Bright.Config.BeanBase 
{
	/// <summary>
	/// Reads fields strictly in the order written, and the first key that is missing or of the
	/// wrong kind throws SerializationException, so no partly filled object reaches the caller.
	/// Name and Story must each be objects holding string "key" and "text" entries: the key goes to
	/// the matching _l10n_key property and the text becomes the initial display value. The list
	/// fields must be arrays, and each element is checked too, so an array like [1, "x"] fails on
	/// its second element. An empty array yields an empty list.
	/// </summary>
	public FishData(SimpleJSON.JSONNode _json) 
	{
		{ if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
		{ if(!_json["AreaID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AreaID = (int)_json["AreaID"]; }
		{ if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"]; }
		{ if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name_l10n_key = (string)_json["Name"]["key"]; }
		{ if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = (string)_json["Name"]["text"]; }
		{ if(!_json["Story"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Story_l10n_key = (string)_json["Story"]["key"]; }
		{ if(!_json["Story"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Story = (string)_json["Story"]["text"]; }
		{ if(!_json["Fbx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fbx = (string)_json["Fbx"]; }
		{ if(!_json["BattleAvatar"].IsString) { throw new Bright.Serialization.SerializationException(); }  BattleAvatar = (string)_json["BattleAvatar"]; }
		{ if(!_json["Portrait"].IsString) { throw new Bright.Serialization.SerializationException(); }  Portrait = (string)_json["Portrait"]; }
		{ if(!_json["ShakeIdle"].IsString) { throw new Bright.Serialization.SerializationException(); }  ShakeIdle = (string)_json["ShakeIdle"]; }
		{ SimpleJSON.JSONNode __json0 = _json["AnimationTypeList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } {AnimationTypeList = new System.Collections.Generic.List<int>(__json0.Count);foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; AnimationTypeList.Add(__v0);}}}
		{ if(!_json["ShowAnimation"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShowAnimation = (int)_json["ShowAnimation"]; }
		{ if(!_json["GeneralType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  GeneralType = (FishGeneralType)(_json["GeneralType"].AsInt); }
		{ if(!_json["AquariumMinScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AquariumMinScale = (float)_json["AquariumMinScale"]; }
		{ if(!_json["AquariumMaxScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AquariumMaxScale = (float)_json["AquariumMaxScale"]; }
		{ if(!_json["TankScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TankScale = (float)_json["TankScale"]; }
		{ SimpleJSON.JSONNode __json0 = _json["TankPosition"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } {TankPosition = new System.Collections.Generic.List<float>(__json0.Count);foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0; TankPosition.Add(__v0);}}}
		{ SimpleJSON.JSONNode __json0 = _json["TankRotation"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } {TankRotation = new System.Collections.Generic.List<float>(__json0.Count);foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0; TankRotation.Add(__v0);}}}
		{ if(!_json["MinScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MinScale = (float)_json["MinScale"]; }
		{ if(!_json["MaxScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxScale = (float)_json["MaxScale"]; }
		{ if(!_json["CruiseScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CruiseScale = (float)_json["CruiseScale"]; }
		{ if(!_json["ReelingScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ReelingScale = (float)_json["ReelingScale"]; }
		{ if(!_json["PullingScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PullingScale = (float)_json["PullingScale"]; }
		{ if(!_json["UnderwaterOffset"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  UnderwaterOffset = (float)_json["UnderwaterOffset"]; }
		{ if(!_json["CruiseUnderwaterOffset"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CruiseUnderwaterOffset = (float)_json["CruiseUnderwaterOffset"]; }
		{ if(!_json["SlashFxScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SlashFxScale = (float)_json["SlashFxScale"]; }
		{ if(!_json["FxWaterDrop"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxWaterDrop = (string)_json["FxWaterDrop"]; }
		{ if(!_json["FxWaterSplash"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxWaterSplash = (string)_json["FxWaterSplash"]; }
		{ if(!_json["DelayWaterDrop"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DelayWaterDrop = (float)_json["DelayWaterDrop"]; }
		{ if(!_json["DelaySplashPulling"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DelaySplashPulling = (float)_json["DelaySplashPulling"]; }
		{ if(!_json["DelaySplashClick"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DelaySplashClick = (float)_json["DelaySplashClick"]; }
		{ if(!_json["AnimSpeed"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AnimSpeed = (float)_json["AnimSpeed"]; }
		{ if(!_json["MaxWeightMag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxWeightMag = (float)_json["MaxWeightMag"]; }
		{ if(!_json["AverageWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AverageWeight = (float)_json["AverageWeight"]; }
		{ if(!_json["BaseWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BaseWeight = (float)_json["BaseWeight"]; }
		{ if(!_json["PointExtraParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PointExtraParam = (float)_json["PointExtraParam"]; }
		{ if(!_json["WeightRandom"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WeightRandom = (float)_json["WeightRandom"]; }
		{ if(!_json["WeightMagPerStar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WeightMagPerStar = (float)_json["WeightMagPerStar"]; }
		{ if(!_json["MaxStar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxStar = (int)_json["MaxStar"]; }
		{ if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"]; }
		{ if(!_json["MasteryID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MasteryID = (int)_json["MasteryID"]; }
		{ if(!_json["FishCardID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishCardID = (int)_json["FishCardID"]; }
		{ if(!_json["Level"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Level = (int)_json["Level"]; }
		{ if(!_json["WaterType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WaterType = (FishWaterType)(_json["WaterType"].AsInt); }
		{ if(!_json["VerticalDistribution"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VerticalDistribution = (VerticalDistributionType)(_json["VerticalDistribution"].AsInt); }
		{ if(!_json["Categories"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Categories = (CategoriesType)(_json["Categories"].AsInt); }
		{ if(!_json["HP"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HP = (int)_json["HP"]; }
		{ if(!_json["StrugglingPower"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StrugglingPower = (int)_json["StrugglingPower"]; }
		{ if(!_json["Speed"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Speed = (int)_json["Speed"]; }
		{ if(!_json["Vigilance"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Vigilance = (int)_json["Vigilance"]; }
		{ if(!_json["EatFishID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EatFishID = (int)_json["EatFishID"]; }
		{ SimpleJSON.JSONNode __json0 = _json["FishSKillList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } {FishSKillList = new System.Collections.Generic.List<cfg.FishSkill>(__json0.Count);foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { cfg.FishSkill __v0; if(!__e0.IsObject) { throw new Bright.Serialization.SerializationException(); }  __v0 = cfg.FishSkill.DeserializeFishSkill(__e0); FishSKillList.Add(__v0);}}}
		{ if(!_json["FishEscape"].IsObject) { throw new Bright.Serialization.SerializationException(); }  FishEscape = cfg.FishSkill.DeserializeFishSkill(_json["FishEscape"]); }
		// The node is stored only after every field has been read, so json is set only on a fully
		// built instance.
		json = _json;
	}

	/// <summary>
	/// Assigns every value as given with no checks. List arguments are stored as the same List
	/// references, so later changes by the caller show through. Name_l10n_key and Story_l10n_key
	/// are not set here and stay null, and json also stays null, so TranslateText on such an
	/// instance passes null keys to the translator. FishSKillList must not be null if Resolve or
	/// TranslateText will be called, since both iterate it with foreach.
	/// </summary>
	public FishData(int ID, int AreaID, int Quality, string Name, string Story, string Fbx, string BattleAvatar, string Portrait, string ShakeIdle, System.Collections.Generic.List<int> AnimationTypeList, int ShowAnimation, FishGeneralType GeneralType, float AquariumMinScale, float AquariumMaxScale, float TankScale, System.Collections.Generic.List<float> TankPosition, System.Collections.Generic.List<float> TankRotation, float MinScale, float MaxScale, float CruiseScale, float ReelingScale, float PullingScale, float UnderwaterOffset, float CruiseUnderwaterOffset, float SlashFxScale, string FxWaterDrop, string FxWaterSplash, float DelayWaterDrop, float DelaySplashPulling, float DelaySplashClick, float AnimSpeed, float MaxWeightMag, float AverageWeight, float BaseWeight, float PointExtraParam, float WeightRandom, float WeightMagPerStar, int MaxStar, int DropID, int MasteryID, int FishCardID, int Level, FishWaterType WaterType, VerticalDistributionType VerticalDistribution, CategoriesType Categories, int HP, int StrugglingPower, int Speed, int Vigilance, int EatFishID, System.Collections.Generic.List<cfg.FishSkill> FishSKillList, cfg.FishSkill FishEscape ) 
	{
		this.ID = ID;
		this.AreaID = AreaID;
		this.Quality = Quality;
		this.Name = Name;
		this.Story = Story;
		this.Fbx = Fbx;
		this.BattleAvatar = BattleAvatar;
		this.Portrait = Portrait;
		this.ShakeIdle = ShakeIdle;
		this.AnimationTypeList = AnimationTypeList;
		this.ShowAnimation = ShowAnimation;
		this.GeneralType = GeneralType;
		this.AquariumMinScale = AquariumMinScale;
		this.AquariumMaxScale = AquariumMaxScale;
		this.TankScale = TankScale;
		this.TankPosition = TankPosition;
		this.TankRotation = TankRotation;
		this.MinScale = MinScale;
		this.MaxScale = MaxScale;
		this.CruiseScale = CruiseScale;
		this.ReelingScale = ReelingScale;
		this.PullingScale = PullingScale;
		this.UnderwaterOffset = UnderwaterOffset;
		this.CruiseUnderwaterOffset = CruiseUnderwaterOffset;
		this.SlashFxScale = SlashFxScale;
		this.FxWaterDrop = FxWaterDrop;
		this.FxWaterSplash = FxWaterSplash;
		this.DelayWaterDrop = DelayWaterDrop;
		this.DelaySplashPulling = DelaySplashPulling;
		this.DelaySplashClick = DelaySplashClick;
		this.AnimSpeed = AnimSpeed;
		this.MaxWeightMag = MaxWeightMag;
		this.AverageWeight = AverageWeight;
		this.BaseWeight = BaseWeight;
		this.PointExtraParam = PointExtraParam;
		this.WeightRandom = WeightRandom;
		this.WeightMagPerStar = WeightMagPerStar;
		this.MaxStar = MaxStar;
		this.DropID = DropID;
		this.MasteryID = MasteryID;
		this.FishCardID = FishCardID;
		this.Level = Level;
		this.WaterType = WaterType;
		this.VerticalDistribution = VerticalDistribution;
		this.Categories = Categories;
		this.HP = HP;
		this.StrugglingPower = StrugglingPower;
		this.Speed = Speed;
		this.Vigilance = Vigilance;
		this.EatFishID = EatFishID;
		this.FishSKillList = FishSKillList;
		this.FishEscape = FishEscape;
	}

	/// <summary>
	/// Static entry point used where a FishData is built from a node; it only calls the JSON
	/// constructor and throws the same exceptions.
	/// </summary>
	public static FishData DeserializeFishData(SimpleJSON.JSONNode _json)
	{
		return new cfg.FishData(_json);
	}

	/// <summary>
	/// The private setters mean values change only inside this class: the constructors set them
	/// all, and TranslateText later overwrites Name and Story.
	/// </summary>
	public int ID { get; private set; }
	public int AreaID { get; private set; }
	public int Quality { get; private set; }
	public string Name { get; private set; }
	/// <summary>
	/// Get-only, so it can be set only during construction; the JSON constructor fills it from
	/// Name.key, and it is the first argument handed to the translator.
	/// </summary>
	public string Name_l10n_key { get; }
	public string Story { get; private set; }
	public string Story_l10n_key { get; }
	public string Fbx { get; private set; }
	public string BattleAvatar { get; private set; }
	public string Portrait { get; private set; }
	public string ShakeIdle { get; private set; }
	/// <summary>
	/// The element count mirrors the JSON array exactly, and no length or value range is enforced
	/// here.
	/// </summary>
	public System.Collections.Generic.List<int> AnimationTypeList { get; private set; }
	public int ShowAnimation { get; private set; }
	/// <summary>
	/// Enum fields are cast from the raw integer without checking that it is a defined member. An
	/// unknown number such as 99 is kept, and ToString prints it as 99 rather than as a name. The
	/// same holds for WaterType, VerticalDistribution and Categories.
	/// </summary>
	public FishGeneralType GeneralType { get; private set; }
	public float AquariumMinScale { get; private set; }
	public float AquariumMaxScale { get; private set; }
	public float TankScale { get; private set; }
	/// <summary>
	/// TankPosition and TankRotation accept arrays of any length, including empty ones, so code
	/// that reads them as vectors must check Count itself.
	/// </summary>
	public System.Collections.Generic.List<float> TankPosition { get; private set; }
	public System.Collections.Generic.List<float> TankRotation { get; private set; }
	public float MinScale { get; private set; }
	public float MaxScale { get; private set; }
	public float CruiseScale { get; private set; }
	public float ReelingScale { get; private set; }
	public float PullingScale { get; private set; }
	public float UnderwaterOffset { get; private set; }
	public float CruiseUnderwaterOffset { get; private set; }
	public float SlashFxScale { get; private set; }
	public string FxWaterDrop { get; private set; }
	public string FxWaterSplash { get; private set; }
	public float DelayWaterDrop { get; private set; }
	public float DelaySplashPulling { get; private set; }
	public float DelaySplashClick { get; private set; }
	public float AnimSpeed { get; private set; }
	public float MaxWeightMag { get; private set; }
	public float AverageWeight { get; private set; }
	public float BaseWeight { get; private set; }
	public float PointExtraParam { get; private set; }
	public float WeightRandom { get; private set; }
	public float WeightMagPerStar { get; private set; }
	public int MaxStar { get; private set; }
	public int DropID { get; private set; }
	public int MasteryID { get; private set; }
	public int FishCardID { get; private set; }
	public int Level { get; private set; }
	public FishWaterType WaterType { get; private set; }
	public VerticalDistributionType VerticalDistribution { get; private set; }
	public CategoriesType Categories { get; private set; }
	public int HP { get; private set; }
	public int StrugglingPower { get; private set; }
	public int Speed { get; private set; }
	public int Vigilance { get; private set; }
	public int EatFishID { get; private set; }
	/// <summary>
	/// Each element was checked to be a JSON object and built through
	/// FishSkill.DeserializeFishSkill; the list order follows the JSON array.
	/// </summary>
	public System.Collections.Generic.List<cfg.FishSkill> FishSKillList { get; private set; }
	/// <summary>
	/// Must be a JSON object in the source, so the JSON constructor never leaves this null.
	/// </summary>
	public cfg.FishSkill FishEscape { get; private set; }

	/// <summary>
	/// Source node kept for the instance's lifetime; null when the value constructor was used.
	/// </summary>
	public SimpleJSON.JSONNode json ;
	/// <summary>
	/// Fixed type identifier returned by GetTypeId. FishDash uses a different constant, so the two
	/// types can be told apart.
	/// </summary>
	public const int __ID__ = -468200894;
	public override int GetTypeId() => __ID__;

	/// <summary>
	/// Forwards the shared table map to each nested skill in list order, then to FishEscape. Null
	/// entries are skipped through the null-conditional call. FishData's own fields hold no
	/// references to resolve, so nothing else changes here.
	/// </summary>
	public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
	{
		foreach(var _e in FishSKillList) { _e?.Resolve(_tables); }
		FishEscape?.Resolve(_tables);
	}

	/// <summary>
	/// Each localized text is replaced by translator(key, currentText): for a Name read as key "k"
	/// and text "t", the new Name is translator("k", "t"). The second argument is the current
	/// value, so a second call passes the already translated text. Skills are translated after Name
	/// and Story, in list order, and FishEscape comes last.
	/// </summary>
	public  void TranslateText(System.Func<string, string, string> translator)
	{
		Name = translator(Name_l10n_key, Name);
		Story = translator(Story_l10n_key, Story);
		foreach(var _e in FishSKillList) { _e?.TranslateText(translator); }
		FishEscape?.TranslateText(translator);
	}

	/// <summary>
	/// Lists are formatted with StringUtil.CollectionToString, and FishEscape is formatted through
	/// its own ToString by string concatenation, where a null would add an empty string. Every
	/// field is followed by a comma, so the output ends with ",}".
	/// </summary>
	public override string ToString()
	{
		return "{ "
		+ "ID:" + ID + ","
		+ "AreaID:" + AreaID + ","
		+ "Quality:" + Quality + ","
		+ "Name:" + Name + ","
		+ "Story:" + Story + ","
		+ "Fbx:" + Fbx + ","
		+ "BattleAvatar:" + BattleAvatar + ","
		+ "Portrait:" + Portrait + ","
		+ "ShakeIdle:" + ShakeIdle + ","
		+ "AnimationTypeList:" + Bright.Common.StringUtil.CollectionToString(AnimationTypeList) + ","
		+ "ShowAnimation:" + ShowAnimation + ","
		+ "GeneralType:" + GeneralType + ","
		+ "AquariumMinScale:" + AquariumMinScale + ","
		+ "AquariumMaxScale:" + AquariumMaxScale + ","
		+ "TankScale:" + TankScale + ","
		+ "TankPosition:" + Bright.Common.StringUtil.CollectionToString(TankPosition) + ","
		+ "TankRotation:" + Bright.Common.StringUtil.CollectionToString(TankRotation) + ","
		+ "MinScale:" + MinScale + ","
		+ "MaxScale:" + MaxScale + ","
		+ "CruiseScale:" + CruiseScale + ","
		+ "ReelingScale:" + ReelingScale + ","
		+ "PullingScale:" + PullingScale + ","
		+ "UnderwaterOffset:" + UnderwaterOffset + ","
		+ "CruiseUnderwaterOffset:" + CruiseUnderwaterOffset + ","
		+ "SlashFxScale:" + SlashFxScale + ","
		+ "FxWaterDrop:" + FxWaterDrop + ","
		+ "FxWaterSplash:" + FxWaterSplash + ","
		+ "DelayWaterDrop:" + DelayWaterDrop + ","
		+ "DelaySplashPulling:" + DelaySplashPulling + ","
		+ "DelaySplashClick:" + DelaySplashClick + ","
		+ "AnimSpeed:" + AnimSpeed + ","
		+ "MaxWeightMag:" + MaxWeightMag + ","
		+ "AverageWeight:" + AverageWeight + ","
		+ "BaseWeight:" + BaseWeight + ","
		+ "PointExtraParam:" + PointExtraParam + ","
		+ "WeightRandom:" + WeightRandom + ","
		+ "WeightMagPerStar:" + WeightMagPerStar + ","
		+ "MaxStar:" + MaxStar + ","
		+ "DropID:" + DropID + ","
		+ "MasteryID:" + MasteryID + ","
		+ "FishCardID:" + FishCardID + ","
		+ "Level:" + Level + ","
		+ "WaterType:" + WaterType + ","
		+ "VerticalDistribution:" + VerticalDistribution + ","
		+ "Categories:" + Categories + ","
		+ "HP:" + HP + ","
		+ "StrugglingPower:" + StrugglingPower + ","
		+ "Speed:" + Speed + ","
		+ "Vigilance:" + Vigilance + ","
		+ "EatFishID:" + EatFishID + ","
		+ "FishSKillList:" + Bright.Common.StringUtil.CollectionToString(FishSKillList) + ","
		+ "FishEscape:" + FishEscape + ","
		+ "}";
	}
}
}
