/*
 * Turns one JSON object of game-wide settings into typed values and can print them back as text.
 * The JSON constructor goes through the keys in a fixed order and checks each value's JSON type
 * before converting it into a get-only property. It copies each array into a newly allocated list
 * and throws a SerializationException at the first key that is absent or has the wrong type. A
 * second constructor takes every value as an argument and stores it without checks, and the static
 * factory only forwards to the JSON constructor. No call order is needed after construction:
 * Resolve and TranslateText change nothing, and ToString reads every property in the order the
 * JSON is parsed.
 */
namespace cfg
{

/// <summary>
/// 全局配置
/// </summary>
public sealed class GlobalConfig :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Public, writable field that keeps the node passed to the JSON constructor. It is assigned
    /// only after every check has passed, and it stays null for instances built with the argument
    /// constructor. Reassigning it or editing the node later changes no property, because every
    /// value has already been converted or copied out of it.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Each scalar key is checked with IsNumber, IsString or IsBoolean before conversion. Each
    /// array key is checked with IsArray and then element by element, so one bad element rejects
    /// the whole object. In SimpleJSON, indexing an absent key gives a placeholder node whose type
    /// checks are all false, so a missing key throws just as a wrong type does. The exception is
    /// created without arguments; the failing key is the earliest one below whose check fails. Each
    /// list is sized to the node's Count and filled from Children in document order, so [4, 9, 2]
    /// becomes a List&lt;int&gt; holding 4, 9, 2.
    /// </summary>
    public GlobalConfig(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["FixedFish"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["FixedFish"]; FixedFish = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  FixedFish.Add(__v0);   }   }
        // Read just after the FixedFish array block. IsNumber is true for any JSON number,
        // fractional ones included, so a value such as 2.5 passes and is left to SimpleJSON's int
        // conversion. Only non-numbers, such as the quoted string "2", true or null, are rejected
        // here.
        if(!_json["NoFail"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NoFail = (int)_json["NoFail"];   
        // Checked and converted on its own; nothing compares it with NoFail or
        // FailWithoutEnergyConsuming, so any combination of integers is accepted.
        if(!_json["NoFailWithGuidance"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NoFailWithGuidance = (int)_json["NoFailWithGuidance"];   
        // Zero and negative integers pass IsNumber like any other number, so no range is enforced
        // on this or the neighbouring integer keys.
        if(!_json["FailWithoutEnergyConsuming"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FailWithoutEnergyConsuming = (int)_json["FailWithoutEnergyConsuming"];   
        // Strings go through SimpleJSON's implicit string conversion, while the string lists
        // further down use an explicit (string) cast; both give the node's text. Any JSON string,
        // whatever its length, passes IsString and is stored unchanged.
        if(!_json["FixedGuidance"].IsString) { throw new Bright.Serialization.SerializationException(); }  FixedGuidance = _json["FixedGuidance"];   
        // Required in its own right, separately from FixedGuidance: a JSON object that has only
        // one of the two keys throws on whichever is missing.
        if(!_json["FixedGuidance02"].IsString) { throw new Bright.Serialization.SerializationException(); }  FixedGuidance02 = _json["FixedGuidance02"];   
        // An int key directly before a string key; the two checks differ, so a JSON that swaps
        // their value types fails on this line first.
        if(!_json["AutoBuildUnlock"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AutoBuildUnlock = (int)_json["AutoBuildUnlock"];   
        // Unlike its integer neighbours, this key must be a JSON string: a value written as 12
        // fails IsString and throws, while "12" passes and is stored as text.
        if(!_json["BuildRedPointUnlock"].IsString) { throw new Bright.Serialization.SerializationException(); }  BuildRedPointUnlock = _json["BuildRedPointUnlock"];   
        // No lower or upper bound is checked; zero or a negative level passes and is stored as
        // given.
        if(!_json["BombAvailableLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BombAvailableLevel = (int)_json["BombAvailableLevel"];   
        if(!_json["MaxComboUnlockFish"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxComboUnlockFish = (int)_json["MaxComboUnlockFish"];   
        { if(!_json["ComboCountAccelerateFactor"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["ComboCountAccelerateFactor"]; ComboCountAccelerateFactor = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ComboCountAccelerateFactor.Add(__v0);   }   }
        // The ComboCountAccelerateFactor block above builds a List<float>, and each element must
        // be a number. An empty array gives an empty list with Count 0, not null. This line starts
        // the run of wheel and casino settings.
        if(!_json["WheelIAADailyCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WheelIAADailyCount = (int)_json["WheelIAADailyCount"];   
        // A float key, so an integer literal such as 3 also passes IsNumber and becomes 3.0f; the
        // JSON does not need a decimal point.
        if(!_json["WheelPerTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WheelPerTime = (float)_json["WheelPerTime"];   
        // Declared int while WheelPerTime just before it is float. Both need only a JSON number,
        // so the difference shows up only in the conversion, and the int cannot keep a fraction.
        if(!_json["WheelAccMaxTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WheelAccMaxTime = (int)_json["WheelAccMaxTime"];   
        // Read independently of WheelIAADailyCount; the two daily counts are not compared or
        // combined here.
        if(!_json["CasinoIAADailyCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CasinoIAADailyCount = (int)_json["CasinoIAADailyCount"];   
        // The three FishingRetry values are independent floats. No range such as 0 to 1 is
        // enforced, so values above 1 or below 0 are stored as given.
        if(!_json["FishingRetryPowerReduction"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingRetryPowerReduction = (float)_json["FishingRetryPowerReduction"];   
        // SimpleJSON holds numbers as double, and the cast narrows them to float, so a value like
        // 0.1 is stored as the nearest float rather than exactly.
        if(!_json["FishingRetryHPReduction"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingRetryHPReduction = (float)_json["FishingRetryHPReduction"];   
        if(!_json["FishingRetryEscapeReduction"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingRetryEscapeReduction = (float)_json["FishingRetryEscapeReduction"];   
        // A scalar read before the three bot luck lists that follow it in the document:
        // BotLuckBasic, BotLuckParam and ModifierToBotLuck.
        if(!_json["InitBotLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitBotLuck = (float)_json["InitBotLuck"];   
        { if(!_json["BotLuckBasic"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BotLuckBasic"]; BotLuckBasic = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  BotLuckBasic.Add(__v0);   }   }
        { if(!_json["BotLuckParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BotLuckParam"]; BotLuckParam = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  BotLuckParam.Add(__v0);   }   }
        { if(!_json["ModifierToBotLuck"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["ModifierToBotLuck"]; ModifierToBotLuck = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ModifierToBotLuck.Add(__v0);   }   }
        // The three bot luck lists just above are parsed one after another without comparing their
        // lengths. Any equal-length relationship between them exists only in the data, not in this
        // parser.
        if(!_json["InitFishLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitFishLuck = (float)_json["InitFishLuck"];   
        { if(!_json["FishLuckBasic"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["FishLuckBasic"]; FishLuckBasic = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  FishLuckBasic.Add(__v0);   }   }
        { if(!_json["FishLuckParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["FishLuckParam"]; FishLuckParam = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  FishLuckParam.Add(__v0);   }   }
        { if(!_json["ModifierToFishLuck"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["ModifierToFishLuck"]; ModifierToFishLuck = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ModifierToFishLuck.Add(__v0);   }   }
        { if(!_json["BotRandParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BotRandParam"]; BotRandParam = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  BotRandParam.Add(__v0);   }   }
        // Follows FishLuckBasic, FishLuckParam, ModifierToFishLuck and BotRandParam, each a float
        // list built by the same array pattern. As with the bot lists, their lengths are not
        // compared.
        if(!_json["DailyLoginLuckAddToCategory"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DailyLoginLuckAddToCategory = (float)_json["DailyLoginLuckAddToCategory"];   
        // A separate float from DailyLoginLuckAddToCategory; the two are neither summed nor
        // checked against each other here.
        if(!_json["DailyLoginLuckAddToFish"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DailyLoginLuckAddToFish = (float)_json["DailyLoginLuckAddToFish"];   
        if(!_json["CommercialFishParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CommercialFishParam = (float)_json["CommercialFishParam"];   
        // Any JSON number is accepted; a zero or negative value loads without error.
        if(!_json["LineLengthParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LineLengthParam = (float)_json["LineLengthParam"];   
        // Any number passes, including negatives or values above 1; the ratio is not clamped here.
        if(!_json["WarningLineLengthRatio"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WarningLineLengthRatio = (float)_json["WarningLineLengthRatio"];   
        if(!_json["FailDelayTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FailDelayTime = (float)_json["FailDelayTime"];   
        { if(!_json["BattleFloatingNumberDamageParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BattleFloatingNumberDamageParam"]; BattleFloatingNumberDamageParam = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  BattleFloatingNumberDamageParam.Add(__v0);   }   }
        { if(!_json["BattleFloatingNumberScaleList"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BattleFloatingNumberScaleList"]; BattleFloatingNumberScaleList = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  BattleFloatingNumberScaleList.Add(__v0);   }   }
        { if(!_json["BarShakePriority"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["BarShakePriority"]; BarShakePriority = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0;  BarShakePriority.Add(__v0);   }   }
        // Before this key come the two floating-number float lists and BarShakePriority, whose
        // elements are checked with IsString. A list such as ["x", 1] throws on its second element
        // even though the key itself holds an array.
        if(!_json["InitEnergy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitEnergy = (int)_json["InitEnergy"];   
        // InitEnergy, InitCash, InitResin and InitWheelTicket are separate ints; a negative
        // starting amount passes the check.
        if(!_json["InitCash"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitCash = (int)_json["InitCash"];   
        if(!_json["InitResin"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitResin = (int)_json["InitResin"];   
        if(!_json["InitWheelTicket"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitWheelTicket = (int)_json["InitWheelTicket"];   
        // Read independently of InitEnergy. Nothing here checks that InitEnergy is at most
        // InitEnergyLimit, so a starting value above the limit loads without error.
        if(!_json["InitEnergyLimit"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitEnergyLimit = (int)_json["InitEnergyLimit"];   
        // Stored as an int, so a fractional rate cannot be kept; a value of 1.5 in the JSON passes
        // IsNumber but cannot survive as 1.5.
        if(!_json["InitEnergyRestorationSpeed"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitEnergyRestorationSpeed = (int)_json["InitEnergyRestorationSpeed"];   
        // Another int read with no relation checked to the restoration speed or the energy limit.
        if(!_json["InitEnergyRestorationCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitEnergyRestorationCount = (int)_json["InitEnergyRestorationCount"];   
        if(!_json["InitAvatar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitAvatar = (int)_json["InitAvatar"];   
        // Identifiers are stored as plain ints. The parser does not check that they exist anywhere
        // else, and Resolve below does not look them up either.
        if(!_json["InitRodID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitRodID = (int)_json["InitRodID"];   
        if(!_json["InitGloveID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  InitGloveID = (int)_json["InitGloveID"];   
        // Same rule as the other IDs: any JSON number passes, whether or not a matching entry
        // exists.
        if(!_json["DefaultSpMapID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DefaultSpMapID = (int)_json["DefaultSpMapID"];   
        // A daily count read as int; zero passes like any other value.
        if(!_json["PictureGiftedLimitDaily"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PictureGiftedLimitDaily = (int)_json["PictureGiftedLimitDaily"];   
        // The four settings flags accept only JSON true or false. The numbers 0 and 1, and the
        // string "true", fail IsBoolean and throw.
        if(!_json["MusicSetting"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  MusicSetting = (bool)_json["MusicSetting"];   
        if(!_json["SoundSetting"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  SoundSetting = (bool)_json["SoundSetting"];   
        // A bool property cannot be null, so once constructed every flag holds either true or
        // false.
        if(!_json["VibrateSetting"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  VibrateSetting = (bool)_json["VibrateSetting"];   
        if(!_json["NoticeSetting"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  NoticeSetting = (bool)_json["NoticeSetting"];   
        // A string read before LanguageList; nothing checks that this value appears in that list.
        if(!_json["LanguageSetting"].IsString) { throw new Bright.Serialization.SerializationException(); }  LanguageSetting = _json["LanguageSetting"];   
        { if(!_json["LanguageList"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["LanguageList"]; LanguageList = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0;  LanguageList.Add(__v0);   }   }
        // Follows the LanguageList block, a List<string> with a check on each element. The JSON
        // array order is kept, and duplicates are kept too.
        if(!_json["CDKeyCD"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CDKeyCD = (int)_json["CDKeyCD"];   
        // Read as int with no bound; zero or negative levels pass.
        if(!_json["MailDeliverLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MailDeliverLevel = (int)_json["MailDeliverLevel"];   
        if(!_json["AccountLinkReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AccountLinkReward = (int)_json["AccountLinkReward"];   
        { if(!_json["RankIcon"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["RankIcon"]; RankIcon = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0;  RankIcon.Add(__v0);   }   }
        { if(!_json["Rank"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["Rank"]; Rank = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  Rank.Add(__v0);   }   }
        { if(!_json["RankForSpFish"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["RankForSpFish"]; RankForSpFish = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  RankForSpFish.Add(__v0);   }   }
        { if(!_json["RankForSpFishParams"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["RankForSpFishParams"]; RankForSpFishParams = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  RankForSpFishParams.Add(__v0);   }   }
        { if(!_json["RankVibration"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["RankVibration"]; RankVibration = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  RankVibration.Add(__v0);   }   }
        // Follows five arrays of mixed element types: RankIcon holds strings, Rank, RankForSpFish
        // and RankForSpFishParams hold floats, and RankVibration holds ints. A string inside any
        // numeric array throws, while a fractional number inside RankVibration passes its check.
        // Their lengths are not compared.
        if(!_json["HoldVibrationInterval"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HoldVibrationInterval = (float)_json["HoldVibrationInterval"];   
        // A float read separately from HoldVibrationInterval; the two intervals are never
        // compared.
        if(!_json["ReelVibrationInterval"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ReelVibrationInterval = (float)_json["ReelVibrationInterval"];   
        if(!_json["FishingFailPanelDelay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingFailPanelDelay = (float)_json["FishingFailPanelDelay"];   
        // An int among float neighbours; a value written as 2.0 passes IsNumber and is converted
        // to an int.
        if(!_json["FishingFailPiercingCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingFailPiercingCount = (int)_json["FishingFailPiercingCount"];   
        if(!_json["FishingFailStrugglingTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingFailStrugglingTime = (float)_json["FishingFailStrugglingTime"];   
        if(!_json["FishingFailProgress"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingFailProgress = (float)_json["FishingFailProgress"];   
        // The four BottleCashParam values are ints read one by one. A BottleCashParamDiv of 0,
        // like any negative value, passes the check exactly as other numbers do.
        if(!_json["BottleCashParamBase"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BottleCashParamBase = (int)_json["BottleCashParamBase"];   
        if(!_json["BottleCashParamDiv"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BottleCashParamDiv = (int)_json["BottleCashParamDiv"];   
        if(!_json["BottleCashParamLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BottleCashParamLevel = (int)_json["BottleCashParamLevel"];   
        // Like the other three bottle values, not compared with them; any integer is stored.
        if(!_json["BottleCashParamLimit"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BottleCashParamLimit = (int)_json["BottleCashParamLimit"];   
        // A float with no sign or range check.
        if(!_json["HoldIntervalGeneral"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HoldIntervalGeneral = (float)_json["HoldIntervalGeneral"];   
        // TimeScalePerStep and TapTimeScale are floats, and AccMaxStep and TapScaleMaxStep are
        // ints. Each of these pairs is read as two unrelated keys with no cross-check.
        if(!_json["TimeScalePerStep"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TimeScalePerStep = (float)_json["TimeScalePerStep"];   
        if(!_json["AccMaxStep"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AccMaxStep = (int)_json["AccMaxStep"];   
        if(!_json["TapTimeScale"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TapTimeScale = (float)_json["TapTimeScale"];   
        if(!_json["TapScaleMaxStep"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TapScaleMaxStep = (int)_json["TapScaleMaxStep"];   
        // ShowPopupPack and ShowPopupEvent are plain ints; they are not read as bools, so the JSON
        // must give numbers, not true or false.
        if(!_json["ShowPopupPack"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShowPopupPack = (int)_json["ShowPopupPack"];   
        if(!_json["ShowPopupEvent"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShowPopupEvent = (int)_json["ShowPopupEvent"];   
        // Start of the club block, which mixes ints with two int lists. Each value is read from
        // its own key with no cross-checks; for example, ClubChatMaxCount and ClubChatMaxDay may
        // be any pair of integers.
        if(!_json["ClubChatMaxCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubChatMaxCount = (int)_json["ClubChatMaxCount"];   
        if(!_json["ClubChatMaxDay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubChatMaxDay = (int)_json["ClubChatMaxDay"];   
        { if(!_json["ClubRecommendedList"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["ClubRecommendedList"]; ClubRecommendedList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  ClubRecommendedList.Add(__v0);   }   }
        // Follows ClubRecommendedList, a List<int> built by the array pattern. Its elements keep
        // JSON order, and duplicates stay, because List.Add does not reject them.
        if(!_json["ClubFuzzySearchCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubFuzzySearchCount = (int)_json["ClubFuzzySearchCount"];   
        // ClubInitAvatar, ClubInitFrame and ClubInitAP are separate ints with no lookup behind
        // them here.
        if(!_json["ClubInitAvatar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubInitAvatar = (int)_json["ClubInitAvatar"];   
        if(!_json["ClubInitFrame"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubInitFrame = (int)_json["ClubInitFrame"];   
        if(!_json["ClubInitAP"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubInitAP = (int)_json["ClubInitAP"];   
        if(!_json["ClubAPAddedPerSign"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubAPAddedPerSign = (int)_json["ClubAPAddedPerSign"];   
        { if(!_json["ClubRoomPerLevel"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["ClubRoomPerLevel"]; ClubRoomPerLevel = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  ClubRoomPerLevel.Add(__v0);   }   }
        // Follows ClubRoomPerLevel, another List<int>. An empty array gives a list with Count 0,
        // and reading element 0 of such a list throws ArgumentOutOfRangeException.
        if(!_json["ClubNameMaxChar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubNameMaxChar = (int)_json["ClubNameMaxChar"];   
        // Read as an int limit only; nothing in this class measures any string against it or
        // against ClubNameMaxChar.
        if(!_json["ClubNoticeMaxChar"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubNoticeMaxChar = (int)_json["ClubNoticeMaxChar"];   
        if(!_json["ClubSignReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubSignReward = (int)_json["ClubSignReward"];   
        // A cost stored as int; zero or negative values pass unchecked.
        if(!_json["ClubCreationCashCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubCreationCashCost = (int)_json["ClubCreationCashCost"];   
        if(!_json["ClubDonationCashReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubDonationCashReward = (int)_json["ClubDonationCashReward"];   
        if(!_json["ClubChatLimitTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubChatLimitTime = (int)_json["ClubChatLimitTime"];   
        // Stored as an int, so no fractional part is kept for this value.
        if(!_json["ClubLureRequestCd"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubLureRequestCd = (int)_json["ClubLureRequestCd"];   
        if(!_json["ClubLureDonateReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubLureDonateReward = (int)_json["ClubLureDonateReward"];   
        if(!_json["ClubLureRequestCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubLureRequestCount = (int)_json["ClubLureRequestCount"];   
        if(!_json["ClubLureDonateLimit"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubLureDonateLimit = (int)_json["ClubLureDonateLimit"];   
        // The three Condition values are plain ints, each checked only for being a JSON number.
        if(!_json["ClubMasterTransferCondition"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubMasterTransferCondition = (int)_json["ClubMasterTransferCondition"];   
        if(!_json["ClubTransferAvailableCondition"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubTransferAvailableCondition = (int)_json["ClubTransferAvailableCondition"];   
        if(!_json["ClubDissolutionCondition"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubDissolutionCondition = (int)_json["ClubDissolutionCondition"];   
        if(!_json["ClubMaxRecentActiveTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubMaxRecentActiveTime = (int)_json["ClubMaxRecentActiveTime"];   
        // ClubMaxCoLeaderCount and ClubMaxElderCount are separate ints; a count of 0 passes.
        if(!_json["ClubMaxCoLeaderCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubMaxCoLeaderCount = (int)_json["ClubMaxCoLeaderCount"];   
        if(!_json["ClubMaxElderCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ClubMaxElderCount = (int)_json["ClubMaxElderCount"];   
        { if(!_json["FishUnDownloadAlter"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["FishUnDownloadAlter"]; FishUnDownloadAlter = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  FishUnDownloadAlter.Add(__v0);   }   }
        // Follows FishUnDownloadAlter, a List<int> built by the same array pattern with an
        // IsNumber check on each element.
        if(!_json["BoxMaxOpenCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BoxMaxOpenCount = (int)_json["BoxMaxOpenCount"];   
        // A float with no range check; a value of 0 or below still loads.
        if(!_json["NewItemWeightForFish"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NewItemWeightForFish = (float)_json["NewItemWeightForFish"];   
        // MaxZoneScaleGap, MaxZoneSpeedGap and MaxStrugglingGap are independent floats read one
        // after another.
        if(!_json["MaxZoneScaleGap"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxZoneScaleGap = (float)_json["MaxZoneScaleGap"];   
        if(!_json["MaxZoneSpeedGap"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxZoneSpeedGap = (float)_json["MaxZoneSpeedGap"];   
        if(!_json["MaxStrugglingGap"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxStrugglingGap = (float)_json["MaxStrugglingGap"];   
        if(!_json["MinBarIncrease"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MinBarIncrease = (float)_json["MinBarIncrease"];   
        // An int key placed among float ones; its JSON value needs only to be a number.
        if(!_json["MinMaxCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MinMaxCount = (int)_json["MinMaxCount"];   
        // HoldBarIncreasing and HoldBarDecreasing are both floats, and neither sign is checked, so
        // each may be positive, zero or negative.
        if(!_json["HoldBarIncreasing"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HoldBarIncreasing = (float)_json["HoldBarIncreasing"];   
        if(!_json["HoldBarDecreasing"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  HoldBarDecreasing = (float)_json["HoldBarDecreasing"];   
        // The six rank values are separate floats. Nothing compares them, so any ordering among
        // RankSSS, RankSS, RankS, RankA, RankB and RankC loads without error.
        if(!_json["RankSSS"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankSSS = (float)_json["RankSSS"];   
        if(!_json["RankSS"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankSS = (float)_json["RankSS"];   
        if(!_json["RankS"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankS = (float)_json["RankS"];   
        if(!_json["RankA"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankA = (float)_json["RankA"];   
        if(!_json["RankB"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankB = (float)_json["RankB"];   
        if(!_json["RankC"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RankC = (float)_json["RankC"];   
        if(!_json["FishingFailWaitingTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishingFailWaitingTime = (float)_json["FishingFailWaitingTime"];   
        // An int that may be negative; a fractional offset cannot be kept in this type.
        if(!_json["GlobalTimeOffset"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  GlobalTimeOffset = (int)_json["GlobalTimeOffset"];   
        // DiggingShovelValue and DiggingRedPoint are separate ints with no bounds checked.
        if(!_json["DiggingShovelValue"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DiggingShovelValue = (int)_json["DiggingShovelValue"];   
        if(!_json["DiggingRedPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DiggingRedPoint = (int)_json["DiggingRedPoint"];   
        { if(!_json["DiggingPropShowTime"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["DiggingPropShowTime"]; DiggingPropShowTime = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  DiggingPropShowTime.Add(__v0);   }   }
        { if(!_json["FishQualityIcon"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["FishQualityIcon"]; FishQualityIcon = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0;  FishQualityIcon.Add(__v0);   }   }
        { if(!_json["SurveyReward"].IsArray) { throw new Bright.Serialization.SerializationException(); } var __json0 = _json["SurveyReward"]; SurveyReward = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  SurveyReward.Add(__v0);   }   }
        // Follows DiggingPropShowTime (floats), FishQualityIcon (strings) and SurveyReward (ints),
        // each built through the array pattern with its own element check.
        if(!_json["SurveyLevelRequire"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SurveyLevelRequire = (int)_json["SurveyLevelRequire"];   
        // The three skill guidance strings are required keys, like FixedGuidance, and each must be
        // a JSON string.
        if(!_json["FreezeSkillGuidance"].IsString) { throw new Bright.Serialization.SerializationException(); }  FreezeSkillGuidance = _json["FreezeSkillGuidance"];   
        if(!_json["ElectricSkillGuidance"].IsString) { throw new Bright.Serialization.SerializationException(); }  ElectricSkillGuidance = _json["ElectricSkillGuidance"];   
        if(!_json["CorruptSkillGuidance"].IsString) { throw new Bright.Serialization.SerializationException(); }  CorruptSkillGuidance = _json["CorruptSkillGuidance"];   
        // An int read with no bound; zero passes.
        if(!_json["SkillGuidanceRemainings"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SkillGuidanceRemainings = (int)_json["SkillGuidanceRemainings"];   
        if(!_json["StaPowPopupTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StaPowPopupTime = (float)_json["StaPowPopupTime"];   
        // The last key checked; only when it passes does execution reach the assignment of json
        // below.
        if(!_json["FriendRecommendLevel"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FriendRecommendLevel = (int)_json["FriendRecommendLevel"];   
        // Assigned after all conversions, so a constructor that throws never stores the node. Any
        // instance built from JSON has every property filled from this same node.
        json = _json;
    }

    /// <summary>
    /// Takes every value in the same order in which the JSON constructor reads the keys, and
    /// performs no checks at all. Null lists or strings are accepted, and the json field stays
    /// null.
    /// </summary>
    public GlobalConfig(System.Collections.Generic.List<int> FixedFish, int NoFail, int NoFailWithGuidance, int FailWithoutEnergyConsuming, string FixedGuidance, string FixedGuidance02, int AutoBuildUnlock, string BuildRedPointUnlock, int BombAvailableLevel, int MaxComboUnlockFish, System.Collections.Generic.List<float> ComboCountAccelerateFactor, int WheelIAADailyCount, float WheelPerTime, int WheelAccMaxTime, int CasinoIAADailyCount, float FishingRetryPowerReduction, float FishingRetryHPReduction, float FishingRetryEscapeReduction, float InitBotLuck, System.Collections.Generic.List<float> BotLuckBasic, System.Collections.Generic.List<float> BotLuckParam, System.Collections.Generic.List<float> ModifierToBotLuck, float InitFishLuck, System.Collections.Generic.List<float> FishLuckBasic, System.Collections.Generic.List<float> FishLuckParam, System.Collections.Generic.List<float> ModifierToFishLuck, System.Collections.Generic.List<float> BotRandParam, float DailyLoginLuckAddToCategory, float DailyLoginLuckAddToFish, float CommercialFishParam, float LineLengthParam, float WarningLineLengthRatio, float FailDelayTime, System.Collections.Generic.List<float> BattleFloatingNumberDamageParam, System.Collections.Generic.List<float> BattleFloatingNumberScaleList, System.Collections.Generic.List<string> BarShakePriority, int InitEnergy, int InitCash, int InitResin, int InitWheelTicket, int InitEnergyLimit, int InitEnergyRestorationSpeed, int InitEnergyRestorationCount, int InitAvatar, int InitRodID, int InitGloveID, int DefaultSpMapID, int PictureGiftedLimitDaily, bool MusicSetting, bool SoundSetting, bool VibrateSetting, bool NoticeSetting, string LanguageSetting, System.Collections.Generic.List<string> LanguageList, int CDKeyCD, int MailDeliverLevel, int AccountLinkReward, System.Collections.Generic.List<string> RankIcon, System.Collections.Generic.List<float> Rank, System.Collections.Generic.List<float> RankForSpFish, System.Collections.Generic.List<float> RankForSpFishParams, System.Collections.Generic.List<int> RankVibration, float HoldVibrationInterval, float ReelVibrationInterval, float FishingFailPanelDelay, int FishingFailPiercingCount, float FishingFailStrugglingTime, float FishingFailProgress, int BottleCashParamBase, int BottleCashParamDiv, int BottleCashParamLevel, int BottleCashParamLimit, float HoldIntervalGeneral, float TimeScalePerStep, int AccMaxStep, float TapTimeScale, int TapScaleMaxStep, int ShowPopupPack, int ShowPopupEvent, int ClubChatMaxCount, int ClubChatMaxDay, System.Collections.Generic.List<int> ClubRecommendedList, int ClubFuzzySearchCount, int ClubInitAvatar, int ClubInitFrame, int ClubInitAP, int ClubAPAddedPerSign, System.Collections.Generic.List<int> ClubRoomPerLevel, int ClubNameMaxChar, int ClubNoticeMaxChar, int ClubSignReward, int ClubCreationCashCost, int ClubDonationCashReward, int ClubChatLimitTime, int ClubLureRequestCd, int ClubLureDonateReward, int ClubLureRequestCount, int ClubLureDonateLimit, int ClubMasterTransferCondition, int ClubTransferAvailableCondition, int ClubDissolutionCondition, int ClubMaxRecentActiveTime, int ClubMaxCoLeaderCount, int ClubMaxElderCount, System.Collections.Generic.List<int> FishUnDownloadAlter, int BoxMaxOpenCount, float NewItemWeightForFish, float MaxZoneScaleGap, float MaxZoneSpeedGap, float MaxStrugglingGap, float MinBarIncrease, int MinMaxCount, float HoldBarIncreasing, float HoldBarDecreasing, float RankSSS, float RankSS, float RankS, float RankA, float RankB, float RankC, float FishingFailWaitingTime, int GlobalTimeOffset, int DiggingShovelValue, int DiggingRedPoint, System.Collections.Generic.List<float> DiggingPropShowTime, System.Collections.Generic.List<string> FishQualityIcon, System.Collections.Generic.List<int> SurveyReward, int SurveyLevelRequire, string FreezeSkillGuidance, string ElectricSkillGuidance, string CorruptSkillGuidance, int SkillGuidanceRemainings, float StaPowPopupTime, int FriendRecommendLevel ) 
    {
        // Lists are stored by reference, not copied, so a later Add or Remove on the caller's list
        // shows up through the property.
        this.FixedFish = FixedFish;
        this.NoFail = NoFail;
        this.NoFailWithGuidance = NoFailWithGuidance;
        this.FailWithoutEnergyConsuming = FailWithoutEnergyConsuming;
        // A null string is accepted here. ToString later prints nothing between the colon and the
        // comma for it, since string concatenation treats null as empty.
        this.FixedGuidance = FixedGuidance;
        this.FixedGuidance02 = FixedGuidance02;
        this.AutoBuildUnlock = AutoBuildUnlock;
        this.BuildRedPointUnlock = BuildRedPointUnlock;
        this.BombAvailableLevel = BombAvailableLevel;
        this.MaxComboUnlockFish = MaxComboUnlockFish;
        this.ComboCountAccelerateFactor = ComboCountAccelerateFactor;
        this.WheelIAADailyCount = WheelIAADailyCount;
        this.WheelPerTime = WheelPerTime;
        this.WheelAccMaxTime = WheelAccMaxTime;
        this.CasinoIAADailyCount = CasinoIAADailyCount;
        this.FishingRetryPowerReduction = FishingRetryPowerReduction;
        this.FishingRetryHPReduction = FishingRetryHPReduction;
        this.FishingRetryEscapeReduction = FishingRetryEscapeReduction;
        this.InitBotLuck = InitBotLuck;
        this.BotLuckBasic = BotLuckBasic;
        this.BotLuckParam = BotLuckParam;
        this.ModifierToBotLuck = ModifierToBotLuck;
        this.InitFishLuck = InitFishLuck;
        this.FishLuckBasic = FishLuckBasic;
        this.FishLuckParam = FishLuckParam;
        this.ModifierToFishLuck = ModifierToFishLuck;
        this.BotRandParam = BotRandParam;
        this.DailyLoginLuckAddToCategory = DailyLoginLuckAddToCategory;
        this.DailyLoginLuckAddToFish = DailyLoginLuckAddToFish;
        this.CommercialFishParam = CommercialFishParam;
        this.LineLengthParam = LineLengthParam;
        this.WarningLineLengthRatio = WarningLineLengthRatio;
        this.FailDelayTime = FailDelayTime;
        this.BattleFloatingNumberDamageParam = BattleFloatingNumberDamageParam;
        this.BattleFloatingNumberScaleList = BattleFloatingNumberScaleList;
        this.BarShakePriority = BarShakePriority;
        this.InitEnergy = InitEnergy;
        this.InitCash = InitCash;
        this.InitResin = InitResin;
        this.InitWheelTicket = InitWheelTicket;
        this.InitEnergyLimit = InitEnergyLimit;
        this.InitEnergyRestorationSpeed = InitEnergyRestorationSpeed;
        this.InitEnergyRestorationCount = InitEnergyRestorationCount;
        this.InitAvatar = InitAvatar;
        this.InitRodID = InitRodID;
        this.InitGloveID = InitGloveID;
        this.DefaultSpMapID = DefaultSpMapID;
        this.PictureGiftedLimitDaily = PictureGiftedLimitDaily;
        // Bool parameters cannot be null, unlike the list and string parameters stored around
        // them.
        this.MusicSetting = MusicSetting;
        this.SoundSetting = SoundSetting;
        this.VibrateSetting = VibrateSetting;
        this.NoticeSetting = NoticeSetting;
        this.LanguageSetting = LanguageSetting;
        this.LanguageList = LanguageList;
        this.CDKeyCD = CDKeyCD;
        this.MailDeliverLevel = MailDeliverLevel;
        this.AccountLinkReward = AccountLinkReward;
        this.RankIcon = RankIcon;
        this.Rank = Rank;
        this.RankForSpFish = RankForSpFish;
        this.RankForSpFishParams = RankForSpFishParams;
        this.RankVibration = RankVibration;
        this.HoldVibrationInterval = HoldVibrationInterval;
        this.ReelVibrationInterval = ReelVibrationInterval;
        this.FishingFailPanelDelay = FishingFailPanelDelay;
        this.FishingFailPiercingCount = FishingFailPiercingCount;
        this.FishingFailStrugglingTime = FishingFailStrugglingTime;
        this.FishingFailProgress = FishingFailProgress;
        this.BottleCashParamBase = BottleCashParamBase;
        this.BottleCashParamDiv = BottleCashParamDiv;
        this.BottleCashParamLevel = BottleCashParamLevel;
        this.BottleCashParamLimit = BottleCashParamLimit;
        this.HoldIntervalGeneral = HoldIntervalGeneral;
        this.TimeScalePerStep = TimeScalePerStep;
        this.AccMaxStep = AccMaxStep;
        this.TapTimeScale = TapTimeScale;
        this.TapScaleMaxStep = TapScaleMaxStep;
        this.ShowPopupPack = ShowPopupPack;
        this.ShowPopupEvent = ShowPopupEvent;
        this.ClubChatMaxCount = ClubChatMaxCount;
        this.ClubChatMaxDay = ClubChatMaxDay;
        this.ClubRecommendedList = ClubRecommendedList;
        this.ClubFuzzySearchCount = ClubFuzzySearchCount;
        this.ClubInitAvatar = ClubInitAvatar;
        this.ClubInitFrame = ClubInitFrame;
        this.ClubInitAP = ClubInitAP;
        this.ClubAPAddedPerSign = ClubAPAddedPerSign;
        this.ClubRoomPerLevel = ClubRoomPerLevel;
        this.ClubNameMaxChar = ClubNameMaxChar;
        this.ClubNoticeMaxChar = ClubNoticeMaxChar;
        this.ClubSignReward = ClubSignReward;
        this.ClubCreationCashCost = ClubCreationCashCost;
        this.ClubDonationCashReward = ClubDonationCashReward;
        this.ClubChatLimitTime = ClubChatLimitTime;
        this.ClubLureRequestCd = ClubLureRequestCd;
        this.ClubLureDonateReward = ClubLureDonateReward;
        this.ClubLureRequestCount = ClubLureRequestCount;
        this.ClubLureDonateLimit = ClubLureDonateLimit;
        this.ClubMasterTransferCondition = ClubMasterTransferCondition;
        this.ClubTransferAvailableCondition = ClubTransferAvailableCondition;
        this.ClubDissolutionCondition = ClubDissolutionCondition;
        this.ClubMaxRecentActiveTime = ClubMaxRecentActiveTime;
        this.ClubMaxCoLeaderCount = ClubMaxCoLeaderCount;
        this.ClubMaxElderCount = ClubMaxElderCount;
        this.FishUnDownloadAlter = FishUnDownloadAlter;
        this.BoxMaxOpenCount = BoxMaxOpenCount;
        this.NewItemWeightForFish = NewItemWeightForFish;
        this.MaxZoneScaleGap = MaxZoneScaleGap;
        this.MaxZoneSpeedGap = MaxZoneSpeedGap;
        this.MaxStrugglingGap = MaxStrugglingGap;
        this.MinBarIncrease = MinBarIncrease;
        this.MinMaxCount = MinMaxCount;
        this.HoldBarIncreasing = HoldBarIncreasing;
        this.HoldBarDecreasing = HoldBarDecreasing;
        this.RankSSS = RankSSS;
        this.RankSS = RankSS;
        this.RankS = RankS;
        this.RankA = RankA;
        this.RankB = RankB;
        this.RankC = RankC;
        this.FishingFailWaitingTime = FishingFailWaitingTime;
        this.GlobalTimeOffset = GlobalTimeOffset;
        this.DiggingShovelValue = DiggingShovelValue;
        this.DiggingRedPoint = DiggingRedPoint;
        this.DiggingPropShowTime = DiggingPropShowTime;
        this.FishQualityIcon = FishQualityIcon;
        this.SurveyReward = SurveyReward;
        this.SurveyLevelRequire = SurveyLevelRequire;
        this.FreezeSkillGuidance = FreezeSkillGuidance;
        this.ElectricSkillGuidance = ElectricSkillGuidance;
        this.CorruptSkillGuidance = CorruptSkillGuidance;
        this.SkillGuidanceRemainings = SkillGuidanceRemainings;
        this.StaPowPopupTime = StaPowPopupTime;
        // The last assignment; nothing is derived from the values, so the instance holds exactly
        // what was passed in.
        this.FriendRecommendLevel = FriendRecommendLevel;
    }

    /// <summary>
    /// Behaves like the JSON constructor: each call allocates a new instance, and any
    /// SerializationException from the checks reaches the caller unchanged.
    /// </summary>
    public static GlobalConfig DeserializeGlobalConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.GlobalConfig(_json);
    }

    /// <summary>
    /// 固定钓鱼鱼种
    /// </summary>
    public System.Collections.Generic.List<int> FixedFish { get; }
    /// <summary>
    /// Integer properties like this one are get-only and are set once by a constructor; there is no
    /// setter to change them afterwards.
    /// </summary>
    public int NoFail { get; }
    public int NoFailWithGuidance { get; }
    public int FailWithoutEnergyConsuming { get; }
    /// <summary>
    /// Null only when the argument constructor was given null; the JSON constructor always stores a
    /// string here.
    /// </summary>
    public string FixedGuidance { get; }
    public string FixedGuidance02 { get; }
    public int AutoBuildUnlock { get; }
    /// <summary>
    /// 建造免费次数解锁事件
    /// </summary>
    public string BuildRedPointUnlock { get; }
    /// <summary>
    /// 炸弹道具解锁等级
    /// </summary>
    public int BombAvailableLevel { get; }
    /// <summary>
    /// 达到最高Combo所需难度
    /// </summary>
    public int MaxComboUnlockFish { get; }
    /// <summary>
    /// The property cannot be replaced, but it returns the same List instance each time. Callers
    /// can still Add, Remove or edit elements, and every other reader sees the change.
    /// </summary>
    public System.Collections.Generic.List<float> ComboCountAccelerateFactor { get; }
    public int WheelIAADailyCount { get; }
    public float WheelPerTime { get; }
    public int WheelAccMaxTime { get; }
    public int CasinoIAADailyCount { get; }
    public float FishingRetryPowerReduction { get; }
    public float FishingRetryHPReduction { get; }
    public float FishingRetryEscapeReduction { get; }
    /// <summary>
    /// A float converted from a JSON double, so it carries float precision only.
    /// </summary>
    public float InitBotLuck { get; }
    public System.Collections.Generic.List<float> BotLuckBasic { get; }
    public System.Collections.Generic.List<float> BotLuckParam { get; }
    public System.Collections.Generic.List<float> ModifierToBotLuck { get; }
    public float InitFishLuck { get; }
    public System.Collections.Generic.List<float> FishLuckBasic { get; }
    public System.Collections.Generic.List<float> FishLuckParam { get; }
    public System.Collections.Generic.List<float> ModifierToFishLuck { get; }
    public System.Collections.Generic.List<float> BotRandParam { get; }
    /// <summary>
    /// Set once from its own key; no property here is computed from any other.
    /// </summary>
    public float DailyLoginLuckAddToCategory { get; }
    public float DailyLoginLuckAddToFish { get; }
    public float CommercialFishParam { get; }
    public float LineLengthParam { get; }
    public float WarningLineLengthRatio { get; }
    public float FailDelayTime { get; }
    public System.Collections.Generic.List<float> BattleFloatingNumberDamageParam { get; }
    public System.Collections.Generic.List<float> BattleFloatingNumberScaleList { get; }
    /// <summary>
    /// 棕壳退色最晚，其次白壳，其次蓝壳
    /// </summary>
    public System.Collections.Generic.List<string> BarShakePriority { get; }
    /// <summary>
    /// A starting value copied from the data; this class does not change it later.
    /// </summary>
    public int InitEnergy { get; }
    public int InitCash { get; }
    public int InitResin { get; }
    public int InitWheelTicket { get; }
    public int InitEnergyLimit { get; }
    public int InitEnergyRestorationSpeed { get; }
    public int InitEnergyRestorationCount { get; }
    public int InitAvatar { get; }
    public int InitRodID { get; }
    public int InitGloveID { get; }
    public int DefaultSpMapID { get; }
    public int PictureGiftedLimitDaily { get; }
    /// <summary>
    /// Holds the JSON boolean exactly; a missing key never reaches this property, because
    /// construction throws first.
    /// </summary>
    public bool MusicSetting { get; }
    public bool SoundSetting { get; }
    public bool VibrateSetting { get; }
    public bool NoticeSetting { get; }
    /// <summary>
    /// Text as given in the JSON, not checked against LanguageList.
    /// </summary>
    public string LanguageSetting { get; }
    /// <summary>
    /// Elements are in JSON array order, with no sorting or removal of duplicates.
    /// </summary>
    public System.Collections.Generic.List<string> LanguageList { get; }
    public int CDKeyCD { get; }
    public int MailDeliverLevel { get; }
    public int AccountLinkReward { get; }
    public System.Collections.Generic.List<string> RankIcon { get; }
    /// <summary>
    /// Holds floats in JSON order; its length is not tied to RankIcon or the other rank lists by
    /// any check.
    /// </summary>
    public System.Collections.Generic.List<float> Rank { get; }
    public System.Collections.Generic.List<float> RankForSpFish { get; }
    public System.Collections.Generic.List<float> RankForSpFishParams { get; }
    public System.Collections.Generic.List<int> RankVibration { get; }
    public float HoldVibrationInterval { get; }
    public float ReelVibrationInterval { get; }
    public float FishingFailPanelDelay { get; }
    public int FishingFailPiercingCount { get; }
    public float FishingFailStrugglingTime { get; }
    public float FishingFailProgress { get; }
    public int BottleCashParamBase { get; }
    public int BottleCashParamDiv { get; }
    public int BottleCashParamLevel { get; }
    /// <summary>
    /// Read-only int; no property links it to BottleCashParamBase or the other bottle values.
    /// </summary>
    public int BottleCashParamLimit { get; }
    public float HoldIntervalGeneral { get; }
    public float TimeScalePerStep { get; }
    public int AccMaxStep { get; }
    public float TapTimeScale { get; }
    public int TapScaleMaxStep { get; }
    public int ShowPopupPack { get; }
    public int ShowPopupEvent { get; }
    public int ClubChatMaxCount { get; }
    public int ClubChatMaxDay { get; }
    public System.Collections.Generic.List<int> ClubRecommendedList { get; }
    public int ClubFuzzySearchCount { get; }
    public int ClubInitAvatar { get; }
    public int ClubInitFrame { get; }
    public int ClubInitAP { get; }
    public int ClubAPAddedPerSign { get; }
    /// <summary>
    /// Values are in JSON array order; the list index is the only position information kept.
    /// </summary>
    public System.Collections.Generic.List<int> ClubRoomPerLevel { get; }
    public int ClubNameMaxChar { get; }
    public int ClubNoticeMaxChar { get; }
    public int ClubSignReward { get; }
    public int ClubCreationCashCost { get; }
    public int ClubDonationCashReward { get; }
    public int ClubChatLimitTime { get; }
    public int ClubLureRequestCd { get; }
    public int ClubLureDonateReward { get; }
    public int ClubLureRequestCount { get; }
    public int ClubLureDonateLimit { get; }
    public int ClubMasterTransferCondition { get; }
    public int ClubTransferAvailableCondition { get; }
    public int ClubDissolutionCondition { get; }
    public int ClubMaxRecentActiveTime { get; }
    public int ClubMaxCoLeaderCount { get; }
    public int ClubMaxElderCount { get; }
    /// <summary>
    /// A List&lt;int&gt; whose elements all passed IsNumber during parsing.
    /// </summary>
    public System.Collections.Generic.List<int> FishUnDownloadAlter { get; }
    public int BoxMaxOpenCount { get; }
    public float NewItemWeightForFish { get; }
    public float MaxZoneScaleGap { get; }
    public float MaxZoneSpeedGap { get; }
    public float MaxStrugglingGap { get; }
    public float MinBarIncrease { get; }
    public int MinMaxCount { get; }
    public float HoldBarIncreasing { get; }
    public float HoldBarDecreasing { get; }
    public float RankSSS { get; }
    public float RankSS { get; }
    public float RankS { get; }
    public float RankA { get; }
    public float RankB { get; }
    /// <summary>
    /// One of six independent rank floats; no property reads or adjusts them together.
    /// </summary>
    public float RankC { get; }
    public float FishingFailWaitingTime { get; }
    public int GlobalTimeOffset { get; }
    public int DiggingShovelValue { get; }
    public int DiggingRedPoint { get; }
    /// <summary>
    /// Floats in JSON order, each narrowed from a double.
    /// </summary>
    public System.Collections.Generic.List<float> DiggingPropShowTime { get; }
    public System.Collections.Generic.List<string> FishQualityIcon { get; }
    public System.Collections.Generic.List<int> SurveyReward { get; }
    public int SurveyLevelRequire { get; }
    public string FreezeSkillGuidance { get; }
    public string ElectricSkillGuidance { get; }
    /// <summary>
    /// Text exactly as stored; TranslateText below does not replace it.
    /// </summary>
    public string CorruptSkillGuidance { get; }
    public int SkillGuidanceRemainings { get; }
    public float StaPowPopupTime { get; }
    /// <summary>
    /// The last property. Both constructors and ToString follow the same order, so adding a field
    /// means extending the JSON read sequence, the argument constructor and ToString together.
    /// </summary>
    public int FriendRecommendLevel { get; }
   
    /// <summary>
    /// A fixed type identifier. GetTypeId returns it for every instance whatever its contents, so
    /// two GlobalConfig objects cannot be told apart by it.
    /// </summary>
    public const int __ID__ = -958250779;
    /// <summary>
    /// Overrides the BeanBase member with an expression body that returns the constant, with no
    /// lookup or computation.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Receives the table dictionary but reads nothing from it. No property is looked up or
    /// replaced, so IDs such as InitRodID stay raw ints.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Receives a translator that takes two strings and returns one, but never calls it, so string
    /// properties such as FixedGuidance keep their JSON text.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Builds one string of Name:value pairs in declaration order, opening with "{ ". Each pair is
    /// followed by a comma, including the last, and "}" comes after it.
    /// </summary>
    public override string ToString()
    {
        // Lists go through Bright.Common.StringUtil.CollectionToString, and scalars use their
        // default string conversion. Bools print as True or False, and floats follow the current
        // culture, so 0.5 may print as 0,5 under a comma decimal separator. For example, NoFail 3
        // gives the fragment NoFail:3, and a null string field gives FixedGuidance:, with nothing
        // between colon and comma.
        return "{ "
        + "FixedFish:" + Bright.Common.StringUtil.CollectionToString(FixedFish) + ","
        + "NoFail:" + NoFail + ","
        + "NoFailWithGuidance:" + NoFailWithGuidance + ","
        + "FailWithoutEnergyConsuming:" + FailWithoutEnergyConsuming + ","
        + "FixedGuidance:" + FixedGuidance + ","
        + "FixedGuidance02:" + FixedGuidance02 + ","
        + "AutoBuildUnlock:" + AutoBuildUnlock + ","
        + "BuildRedPointUnlock:" + BuildRedPointUnlock + ","
        + "BombAvailableLevel:" + BombAvailableLevel + ","
        + "MaxComboUnlockFish:" + MaxComboUnlockFish + ","
        + "ComboCountAccelerateFactor:" + Bright.Common.StringUtil.CollectionToString(ComboCountAccelerateFactor) + ","
        + "WheelIAADailyCount:" + WheelIAADailyCount + ","
        + "WheelPerTime:" + WheelPerTime + ","
        + "WheelAccMaxTime:" + WheelAccMaxTime + ","
        + "CasinoIAADailyCount:" + CasinoIAADailyCount + ","
        + "FishingRetryPowerReduction:" + FishingRetryPowerReduction + ","
        + "FishingRetryHPReduction:" + FishingRetryHPReduction + ","
        + "FishingRetryEscapeReduction:" + FishingRetryEscapeReduction + ","
        + "InitBotLuck:" + InitBotLuck + ","
        + "BotLuckBasic:" + Bright.Common.StringUtil.CollectionToString(BotLuckBasic) + ","
        + "BotLuckParam:" + Bright.Common.StringUtil.CollectionToString(BotLuckParam) + ","
        + "ModifierToBotLuck:" + Bright.Common.StringUtil.CollectionToString(ModifierToBotLuck) + ","
        + "InitFishLuck:" + InitFishLuck + ","
        + "FishLuckBasic:" + Bright.Common.StringUtil.CollectionToString(FishLuckBasic) + ","
        + "FishLuckParam:" + Bright.Common.StringUtil.CollectionToString(FishLuckParam) + ","
        + "ModifierToFishLuck:" + Bright.Common.StringUtil.CollectionToString(ModifierToFishLuck) + ","
        + "BotRandParam:" + Bright.Common.StringUtil.CollectionToString(BotRandParam) + ","
        + "DailyLoginLuckAddToCategory:" + DailyLoginLuckAddToCategory + ","
        + "DailyLoginLuckAddToFish:" + DailyLoginLuckAddToFish + ","
        + "CommercialFishParam:" + CommercialFishParam + ","
        + "LineLengthParam:" + LineLengthParam + ","
        + "WarningLineLengthRatio:" + WarningLineLengthRatio + ","
        + "FailDelayTime:" + FailDelayTime + ","
        + "BattleFloatingNumberDamageParam:" + Bright.Common.StringUtil.CollectionToString(BattleFloatingNumberDamageParam) + ","
        + "BattleFloatingNumberScaleList:" + Bright.Common.StringUtil.CollectionToString(BattleFloatingNumberScaleList) + ","
        + "BarShakePriority:" + Bright.Common.StringUtil.CollectionToString(BarShakePriority) + ","
        + "InitEnergy:" + InitEnergy + ","
        + "InitCash:" + InitCash + ","
        + "InitResin:" + InitResin + ","
        + "InitWheelTicket:" + InitWheelTicket + ","
        + "InitEnergyLimit:" + InitEnergyLimit + ","
        + "InitEnergyRestorationSpeed:" + InitEnergyRestorationSpeed + ","
        + "InitEnergyRestorationCount:" + InitEnergyRestorationCount + ","
        + "InitAvatar:" + InitAvatar + ","
        + "InitRodID:" + InitRodID + ","
        + "InitGloveID:" + InitGloveID + ","
        + "DefaultSpMapID:" + DefaultSpMapID + ","
        + "PictureGiftedLimitDaily:" + PictureGiftedLimitDaily + ","
        + "MusicSetting:" + MusicSetting + ","
        + "SoundSetting:" + SoundSetting + ","
        + "VibrateSetting:" + VibrateSetting + ","
        + "NoticeSetting:" + NoticeSetting + ","
        + "LanguageSetting:" + LanguageSetting + ","
        + "LanguageList:" + Bright.Common.StringUtil.CollectionToString(LanguageList) + ","
        + "CDKeyCD:" + CDKeyCD + ","
        + "MailDeliverLevel:" + MailDeliverLevel + ","
        + "AccountLinkReward:" + AccountLinkReward + ","
        + "RankIcon:" + Bright.Common.StringUtil.CollectionToString(RankIcon) + ","
        + "Rank:" + Bright.Common.StringUtil.CollectionToString(Rank) + ","
        + "RankForSpFish:" + Bright.Common.StringUtil.CollectionToString(RankForSpFish) + ","
        + "RankForSpFishParams:" + Bright.Common.StringUtil.CollectionToString(RankForSpFishParams) + ","
        + "RankVibration:" + Bright.Common.StringUtil.CollectionToString(RankVibration) + ","
        + "HoldVibrationInterval:" + HoldVibrationInterval + ","
        + "ReelVibrationInterval:" + ReelVibrationInterval + ","
        + "FishingFailPanelDelay:" + FishingFailPanelDelay + ","
        + "FishingFailPiercingCount:" + FishingFailPiercingCount + ","
        + "FishingFailStrugglingTime:" + FishingFailStrugglingTime + ","
        + "FishingFailProgress:" + FishingFailProgress + ","
        + "BottleCashParamBase:" + BottleCashParamBase + ","
        + "BottleCashParamDiv:" + BottleCashParamDiv + ","
        + "BottleCashParamLevel:" + BottleCashParamLevel + ","
        + "BottleCashParamLimit:" + BottleCashParamLimit + ","
        + "HoldIntervalGeneral:" + HoldIntervalGeneral + ","
        + "TimeScalePerStep:" + TimeScalePerStep + ","
        + "AccMaxStep:" + AccMaxStep + ","
        + "TapTimeScale:" + TapTimeScale + ","
        + "TapScaleMaxStep:" + TapScaleMaxStep + ","
        + "ShowPopupPack:" + ShowPopupPack + ","
        + "ShowPopupEvent:" + ShowPopupEvent + ","
        + "ClubChatMaxCount:" + ClubChatMaxCount + ","
        + "ClubChatMaxDay:" + ClubChatMaxDay + ","
        + "ClubRecommendedList:" + Bright.Common.StringUtil.CollectionToString(ClubRecommendedList) + ","
        + "ClubFuzzySearchCount:" + ClubFuzzySearchCount + ","
        + "ClubInitAvatar:" + ClubInitAvatar + ","
        + "ClubInitFrame:" + ClubInitFrame + ","
        + "ClubInitAP:" + ClubInitAP + ","
        + "ClubAPAddedPerSign:" + ClubAPAddedPerSign + ","
        + "ClubRoomPerLevel:" + Bright.Common.StringUtil.CollectionToString(ClubRoomPerLevel) + ","
        + "ClubNameMaxChar:" + ClubNameMaxChar + ","
        + "ClubNoticeMaxChar:" + ClubNoticeMaxChar + ","
        + "ClubSignReward:" + ClubSignReward + ","
        + "ClubCreationCashCost:" + ClubCreationCashCost + ","
        + "ClubDonationCashReward:" + ClubDonationCashReward + ","
        + "ClubChatLimitTime:" + ClubChatLimitTime + ","
        + "ClubLureRequestCd:" + ClubLureRequestCd + ","
        + "ClubLureDonateReward:" + ClubLureDonateReward + ","
        + "ClubLureRequestCount:" + ClubLureRequestCount + ","
        + "ClubLureDonateLimit:" + ClubLureDonateLimit + ","
        + "ClubMasterTransferCondition:" + ClubMasterTransferCondition + ","
        + "ClubTransferAvailableCondition:" + ClubTransferAvailableCondition + ","
        + "ClubDissolutionCondition:" + ClubDissolutionCondition + ","
        + "ClubMaxRecentActiveTime:" + ClubMaxRecentActiveTime + ","
        + "ClubMaxCoLeaderCount:" + ClubMaxCoLeaderCount + ","
        + "ClubMaxElderCount:" + ClubMaxElderCount + ","
        + "FishUnDownloadAlter:" + Bright.Common.StringUtil.CollectionToString(FishUnDownloadAlter) + ","
        + "BoxMaxOpenCount:" + BoxMaxOpenCount + ","
        + "NewItemWeightForFish:" + NewItemWeightForFish + ","
        + "MaxZoneScaleGap:" + MaxZoneScaleGap + ","
        + "MaxZoneSpeedGap:" + MaxZoneSpeedGap + ","
        + "MaxStrugglingGap:" + MaxStrugglingGap + ","
        + "MinBarIncrease:" + MinBarIncrease + ","
        + "MinMaxCount:" + MinMaxCount + ","
        + "HoldBarIncreasing:" + HoldBarIncreasing + ","
        + "HoldBarDecreasing:" + HoldBarDecreasing + ","
        + "RankSSS:" + RankSSS + ","
        + "RankSS:" + RankSS + ","
        + "RankS:" + RankS + ","
        + "RankA:" + RankA + ","
        + "RankB:" + RankB + ","
        + "RankC:" + RankC + ","
        + "FishingFailWaitingTime:" + FishingFailWaitingTime + ","
        + "GlobalTimeOffset:" + GlobalTimeOffset + ","
        + "DiggingShovelValue:" + DiggingShovelValue + ","
        + "DiggingRedPoint:" + DiggingRedPoint + ","
        + "DiggingPropShowTime:" + Bright.Common.StringUtil.CollectionToString(DiggingPropShowTime) + ","
        + "FishQualityIcon:" + Bright.Common.StringUtil.CollectionToString(FishQualityIcon) + ","
        + "SurveyReward:" + Bright.Common.StringUtil.CollectionToString(SurveyReward) + ","
        + "SurveyLevelRequire:" + SurveyLevelRequire + ","
        + "FreezeSkillGuidance:" + FreezeSkillGuidance + ","
        + "ElectricSkillGuidance:" + ElectricSkillGuidance + ","
        + "CorruptSkillGuidance:" + CorruptSkillGuidance + ","
        + "SkillGuidanceRemainings:" + SkillGuidanceRemainings + ","
        + "StaPowPopupTime:" + StaPowPopupTime + ","
        + "FriendRecommendLevel:" + FriendRecommendLevel + ","
        + "}";
    }
}
}
