/*
 * Holds the single GlobalConfig record from a one-element JSON array and exposes each of its
 * fields through a same-named read-only property, covering ints, floats, bools, strings and lists
 * of these. The constructor validates the array shape, then deserializes index 0; after that every
 * property reads straight through to the record. Resolve and TranslateText pass their arguments to
 * that record, and the properties show whatever state the record holds when they are read.
 */
namespace cfg
{
public sealed class TbGlobalConfig
{
    private readonly GlobalConfig _data;

    public TbGlobalConfig(SimpleJSON.JSONNode _json) 
    {
        // Rejecting a non-array root first means an object-shaped JSON document fails here with a
        // message-less SerializationException instead of reaching the count check.
        if (!_json.IsArray) throw new Bright.Serialization.SerializationException();
        
        
        // Exactly one element is required: with [] there would be nothing to read at index 0, and
        // with more elements all but the first would be ignored, so both cases throw.
        if (_json.Count != 1)
        {
            throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        }
        // This is the only assignment to _data, and the field is readonly, so the record reference
        // never changes after construction.
        _data = GlobalConfig.DeserializeGlobalConfig(_json[0]);
    }

    /// <summary>
    /// Each property below is expression-bodied, so it reads _data on every access and keeps no
    /// cached copy; for int, float, bool and string results, a value read earlier does not follow
    /// later changes made inside the record.
    /// </summary>
    public System.Collections.Generic.List<int> FixedFish => _data.FixedFish;
    public int NoFail => _data.NoFail;
    public int NoFailWithGuidance => _data.NoFailWithGuidance;
    public int FailWithoutEnergyConsuming => _data.FailWithoutEnergyConsuming;
    public string FixedGuidance => _data.FixedGuidance;
    public string FixedGuidance02 => _data.FixedGuidance02;
    public int AutoBuildUnlock => _data.AutoBuildUnlock;
    public string BuildRedPointUnlock => _data.BuildRedPointUnlock;
    public int BombAvailableLevel => _data.BombAvailableLevel;
    public int MaxComboUnlockFish => _data.MaxComboUnlockFish;
    /// <summary>
    /// List properties such as ComboCountAccelerateFactor come back without length or range checks,
    /// so code indexing them relies on the data supplying enough entries.
    /// </summary>
    public System.Collections.Generic.List<float> ComboCountAccelerateFactor => _data.ComboCountAccelerateFactor;
    public int WheelIAADailyCount => _data.WheelIAADailyCount;
    public float WheelPerTime => _data.WheelPerTime;
    public int WheelAccMaxTime => _data.WheelAccMaxTime;
    public int CasinoIAADailyCount => _data.CasinoIAADailyCount;
    public float FishingRetryPowerReduction => _data.FishingRetryPowerReduction;
    public float FishingRetryHPReduction => _data.FishingRetryHPReduction;
    public float FishingRetryEscapeReduction => _data.FishingRetryEscapeReduction;
    /// <summary>
    /// InitBotLuck and InitFishLuck are single floats, while the related BotLuck and FishLuck
    /// entries are lists; this class keeps them as separate fields and combines none of them.
    /// </summary>
    public float InitBotLuck => _data.InitBotLuck;
    public System.Collections.Generic.List<float> BotLuckBasic => _data.BotLuckBasic;
    public System.Collections.Generic.List<float> BotLuckParam => _data.BotLuckParam;
    public System.Collections.Generic.List<float> ModifierToBotLuck => _data.ModifierToBotLuck;
    public float InitFishLuck => _data.InitFishLuck;
    public System.Collections.Generic.List<float> FishLuckBasic => _data.FishLuckBasic;
    public System.Collections.Generic.List<float> FishLuckParam => _data.FishLuckParam;
    public System.Collections.Generic.List<float> ModifierToFishLuck => _data.ModifierToFishLuck;
    public System.Collections.Generic.List<float> BotRandParam => _data.BotRandParam;
    public float DailyLoginLuckAddToCategory => _data.DailyLoginLuckAddToCategory;
    public float DailyLoginLuckAddToFish => _data.DailyLoginLuckAddToFish;
    public float CommercialFishParam => _data.CommercialFishParam;
    public float LineLengthParam => _data.LineLengthParam;
    public float WarningLineLengthRatio => _data.WarningLineLengthRatio;
    public float FailDelayTime => _data.FailDelayTime;
    public System.Collections.Generic.List<float> BattleFloatingNumberDamageParam => _data.BattleFloatingNumberDamageParam;
    public System.Collections.Generic.List<float> BattleFloatingNumberScaleList => _data.BattleFloatingNumberScaleList;
    /// <summary>
    /// BarShakePriority is a list of strings returned as stored; any meaning of its order is left
    /// to callers.
    /// </summary>
    public System.Collections.Generic.List<string> BarShakePriority => _data.BarShakePriority;
    public int InitEnergy => _data.InitEnergy;
    public int InitCash => _data.InitCash;
    public int InitResin => _data.InitResin;
    public int InitWheelTicket => _data.InitWheelTicket;
    public int InitEnergyLimit => _data.InitEnergyLimit;
    public int InitEnergyRestorationSpeed => _data.InitEnergyRestorationSpeed;
    public int InitEnergyRestorationCount => _data.InitEnergyRestorationCount;
    public int InitAvatar => _data.InitAvatar;
    public int InitRodID => _data.InitRodID;
    public int InitGloveID => _data.InitGloveID;
    public int DefaultSpMapID => _data.DefaultSpMapID;
    public int PictureGiftedLimitDaily => _data.PictureGiftedLimitDaily;
    /// <summary>
    /// The four bool settings and LanguageSetting are whatever the JSON record holds, with no
    /// fallback applied here.
    /// </summary>
    public bool MusicSetting => _data.MusicSetting;
    public bool SoundSetting => _data.SoundSetting;
    public bool VibrateSetting => _data.VibrateSetting;
    public bool NoticeSetting => _data.NoticeSetting;
    public string LanguageSetting => _data.LanguageSetting;
    public System.Collections.Generic.List<string> LanguageList => _data.LanguageList;
    public int CDKeyCD => _data.CDKeyCD;
    public int MailDeliverLevel => _data.MailDeliverLevel;
    public int AccountLinkReward => _data.AccountLinkReward;
    /// <summary>
    /// RankIcon, Rank, RankForSpFish, RankForSpFishParams and RankVibration are five independent
    /// lists; nothing here checks that their lengths match.
    /// </summary>
    public System.Collections.Generic.List<string> RankIcon => _data.RankIcon;
    public System.Collections.Generic.List<float> Rank => _data.Rank;
    public System.Collections.Generic.List<float> RankForSpFish => _data.RankForSpFish;
    public System.Collections.Generic.List<float> RankForSpFishParams => _data.RankForSpFishParams;
    public System.Collections.Generic.List<int> RankVibration => _data.RankVibration;
    public float HoldVibrationInterval => _data.HoldVibrationInterval;
    public float ReelVibrationInterval => _data.ReelVibrationInterval;
    public float FishingFailPanelDelay => _data.FishingFailPanelDelay;
    public int FishingFailPiercingCount => _data.FishingFailPiercingCount;
    public float FishingFailStrugglingTime => _data.FishingFailStrugglingTime;
    public float FishingFailProgress => _data.FishingFailProgress;
    /// <summary>
    /// BottleCashParamBase, Div, Level and Limit are returned as four separate ints; this class
    /// performs no arithmetic on them.
    /// </summary>
    public int BottleCashParamBase => _data.BottleCashParamBase;
    public int BottleCashParamDiv => _data.BottleCashParamDiv;
    public int BottleCashParamLevel => _data.BottleCashParamLevel;
    public int BottleCashParamLimit => _data.BottleCashParamLimit;
    public float HoldIntervalGeneral => _data.HoldIntervalGeneral;
    public float TimeScalePerStep => _data.TimeScalePerStep;
    public int AccMaxStep => _data.AccMaxStep;
    public float TapTimeScale => _data.TapTimeScale;
    public int TapScaleMaxStep => _data.TapScaleMaxStep;
    public int ShowPopupPack => _data.ShowPopupPack;
    public int ShowPopupEvent => _data.ShowPopupEvent;
    public int ClubChatMaxCount => _data.ClubChatMaxCount;
    public int ClubChatMaxDay => _data.ClubChatMaxDay;
    /// <summary>
    /// ClubRecommendedList and ClubRoomPerLevel are int lists passed through as stored; the Club
    /// scalars around them are plain ints.
    /// </summary>
    public System.Collections.Generic.List<int> ClubRecommendedList => _data.ClubRecommendedList;
    public int ClubFuzzySearchCount => _data.ClubFuzzySearchCount;
    public int ClubInitAvatar => _data.ClubInitAvatar;
    public int ClubInitFrame => _data.ClubInitFrame;
    public int ClubInitAP => _data.ClubInitAP;
    public int ClubAPAddedPerSign => _data.ClubAPAddedPerSign;
    public System.Collections.Generic.List<int> ClubRoomPerLevel => _data.ClubRoomPerLevel;
    public int ClubNameMaxChar => _data.ClubNameMaxChar;
    public int ClubNoticeMaxChar => _data.ClubNoticeMaxChar;
    public int ClubSignReward => _data.ClubSignReward;
    public int ClubCreationCashCost => _data.ClubCreationCashCost;
    public int ClubDonationCashReward => _data.ClubDonationCashReward;
    public int ClubChatLimitTime => _data.ClubChatLimitTime;
    public int ClubLureRequestCd => _data.ClubLureRequestCd;
    public int ClubLureDonateReward => _data.ClubLureDonateReward;
    public int ClubLureRequestCount => _data.ClubLureRequestCount;
    public int ClubLureDonateLimit => _data.ClubLureDonateLimit;
    public int ClubMasterTransferCondition => _data.ClubMasterTransferCondition;
    public int ClubTransferAvailableCondition => _data.ClubTransferAvailableCondition;
    public int ClubDissolutionCondition => _data.ClubDissolutionCondition;
    public int ClubMaxRecentActiveTime => _data.ClubMaxRecentActiveTime;
    public int ClubMaxCoLeaderCount => _data.ClubMaxCoLeaderCount;
    public int ClubMaxElderCount => _data.ClubMaxElderCount;
    /// <summary>
    /// FishUnDownloadAlter is an int list returned as stored, with no bounds checks.
    /// </summary>
    public System.Collections.Generic.List<int> FishUnDownloadAlter => _data.FishUnDownloadAlter;
    public int BoxMaxOpenCount => _data.BoxMaxOpenCount;
    public float NewItemWeightForFish => _data.NewItemWeightForFish;
    public float MaxZoneScaleGap => _data.MaxZoneScaleGap;
    public float MaxZoneSpeedGap => _data.MaxZoneSpeedGap;
    public float MaxStrugglingGap => _data.MaxStrugglingGap;
    public float MinBarIncrease => _data.MinBarIncrease;
    public int MinMaxCount => _data.MinMaxCount;
    public float HoldBarIncreasing => _data.HoldBarIncreasing;
    public float HoldBarDecreasing => _data.HoldBarDecreasing;
    /// <summary>
    /// RankSSS through RankC are six separate floats; nothing here checks that they are ordered.
    /// </summary>
    public float RankSSS => _data.RankSSS;
    public float RankSS => _data.RankSS;
    public float RankS => _data.RankS;
    public float RankA => _data.RankA;
    public float RankB => _data.RankB;
    public float RankC => _data.RankC;
    public float FishingFailWaitingTime => _data.FishingFailWaitingTime;
    public int GlobalTimeOffset => _data.GlobalTimeOffset;
    public int DiggingShovelValue => _data.DiggingShovelValue;
    public int DiggingRedPoint => _data.DiggingRedPoint;
    /// <summary>
    /// DiggingPropShowTime, FishQualityIcon and SurveyReward are lists returned exactly as the
    /// record holds them.
    /// </summary>
    public System.Collections.Generic.List<float> DiggingPropShowTime => _data.DiggingPropShowTime;
    public System.Collections.Generic.List<string> FishQualityIcon => _data.FishQualityIcon;
    public System.Collections.Generic.List<int> SurveyReward => _data.SurveyReward;
    public int SurveyLevelRequire => _data.SurveyLevelRequire;
    /// <summary>
    /// The three skill guidance strings are ordinary string fields here; whether TranslateText
    /// rewrites them depends on GlobalConfig.
    /// </summary>
    public string FreezeSkillGuidance => _data.FreezeSkillGuidance;
    public string ElectricSkillGuidance => _data.ElectricSkillGuidance;
    public string CorruptSkillGuidance => _data.CorruptSkillGuidance;
    public int SkillGuidanceRemainings => _data.SkillGuidanceRemainings;
    public float StaPowPopupTime => _data.StaPowPopupTime;
    /// <summary>
    /// FriendRecommendLevel, like the other int properties, gets no default in this class; a field
    /// absent from the JSON is handled, if at all, by DeserializeGlobalConfig.
    /// </summary>
    public int FriendRecommendLevel => _data.FriendRecommendLevel;

    /// <summary>
    /// The shared table dictionary goes to the single record unchanged; this class neither reads
    /// nor stores it.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    /// <summary>
    /// The translator delegate is forwarded as is, so it runs only as many times as GlobalConfig
    /// calls it.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
}
}
