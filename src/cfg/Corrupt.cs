/*
 * Extends FishSpSkillLabel with five float values and fifteen string values. The JSON constructor
 * first lets the base constructor read the same node and then checks each key of its own. Floats
 * must pass IsNumber and strings must pass IsString, and the first failure throws
 * SerializationException. This class assigns no json field. Resolve and TranslateText only forward
 * to the base, and ToString lists only the fields declared here.
 */
namespace cfg
{
public sealed class Corrupt :  FishSpSkillLabel 
{
    /// <summary>
    /// base(_json) runs before this body, so a failure in the base's reads throws before any key
    /// here is looked at. The IsString checks reject values that are not JSON strings, such as a
    /// number.
    /// </summary>
    public Corrupt(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["CorruptSpeed"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CorruptSpeed = (float)_json["CorruptSpeed"]; }
        { if(!_json["ClearSpeed"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ClearSpeed = (float)_json["ClearSpeed"]; }
        { if(!_json["CorruptMaxPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CorruptMaxPercent = (float)_json["CorruptMaxPercent"]; }
        { if(!_json["CorruptBarIncPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CorruptBarIncPercent = (float)_json["CorruptBarIncPercent"]; }
        { if(!_json["CorruptBarDecPercent"].IsNumber) { throw new Bright.Serialization.SerializationException(); } CorruptBarDecPercent = (float)_json["CorruptBarDecPercent"]; }
        { if(!_json["FxWater"].IsString) { throw new Bright.Serialization.SerializationException(); } FxWater = (string)_json["FxWater"]; }
        { if(!_json["FxWaterSplash"].IsString) { throw new Bright.Serialization.SerializationException(); } FxWaterSplash = (string)_json["FxWaterSplash"]; }
        { if(!_json["FxFishJump"].IsString) { throw new Bright.Serialization.SerializationException(); } FxFishJump = (string)_json["FxFishJump"]; }
        { if(!_json["FxFishJumpWater"].IsString) { throw new Bright.Serialization.SerializationException(); } FxFishJumpWater = (string)_json["FxFishJumpWater"]; }
        { if(!_json["FxFishStruggle"].IsString) { throw new Bright.Serialization.SerializationException(); } FxFishStruggle = (string)_json["FxFishStruggle"]; }
        { if(!_json["FxFishSkillAppend"].IsString) { throw new Bright.Serialization.SerializationException(); } FxFishSkillAppend = (string)_json["FxFishSkillAppend"]; }
        { if(!_json["FxScreen"].IsString) { throw new Bright.Serialization.SerializationException(); } FxScreen = (string)_json["FxScreen"]; }
        { if(!_json["FxScreenWarning"].IsString) { throw new Bright.Serialization.SerializationException(); } FxScreenWarning = (string)_json["FxScreenWarning"]; }
        { if(!_json["BarBg"].IsString) { throw new Bright.Serialization.SerializationException(); } BarBg = (string)_json["BarBg"]; }
        { if(!_json["EdgeBg"].IsString) { throw new Bright.Serialization.SerializationException(); } EdgeBg = (string)_json["EdgeBg"]; }
        { if(!_json["FxBar"].IsString) { throw new Bright.Serialization.SerializationException(); } FxBar = (string)_json["FxBar"]; }
        { if(!_json["FxProgressInc"].IsString) { throw new Bright.Serialization.SerializationException(); } FxProgressInc = (string)_json["FxProgressInc"]; }
        { if(!_json["FxBarBottom"].IsString) { throw new Bright.Serialization.SerializationException(); } FxBarBottom = (string)_json["FxBarBottom"]; }
        { if(!_json["AudioScreen"].IsString) { throw new Bright.Serialization.SerializationException(); } AudioScreen = (string)_json["AudioScreen"]; }
        { if(!_json["AudioRewardFish"].IsString) { throw new Bright.Serialization.SerializationException(); } AudioRewardFish = (string)_json["AudioRewardFish"]; }
    }

    /// <summary>
    /// Calls the base's parameterless constructor instead of passing JSON, then stores the twenty
    /// arguments unchecked in declaration order.
    /// </summary>
    public Corrupt(float CorruptSpeed, float ClearSpeed, float CorruptMaxPercent, float CorruptBarIncPercent, float CorruptBarDecPercent, string FxWater, string FxWaterSplash, string FxFishJump, string FxFishJumpWater, string FxFishStruggle, string FxFishSkillAppend, string FxScreen, string FxScreenWarning, string BarBg, string EdgeBg, string FxBar, string FxProgressInc, string FxBarBottom, string AudioScreen, string AudioRewardFish ) : base() 
    {
        this.CorruptSpeed = CorruptSpeed;
        this.ClearSpeed = ClearSpeed;
        this.CorruptMaxPercent = CorruptMaxPercent;
        this.CorruptBarIncPercent = CorruptBarIncPercent;
        this.CorruptBarDecPercent = CorruptBarDecPercent;
        this.FxWater = FxWater;
        this.FxWaterSplash = FxWaterSplash;
        this.FxFishJump = FxFishJump;
        this.FxFishJumpWater = FxFishJumpWater;
        this.FxFishStruggle = FxFishStruggle;
        this.FxFishSkillAppend = FxFishSkillAppend;
        this.FxScreen = FxScreen;
        this.FxScreenWarning = FxScreenWarning;
        this.BarBg = BarBg;
        this.EdgeBg = EdgeBg;
        this.FxBar = FxBar;
        this.FxProgressInc = FxProgressInc;
        this.FxBarBottom = FxBarBottom;
        this.AudioScreen = AudioScreen;
        this.AudioRewardFish = AudioRewardFish;
    }

    /// <summary>
    /// Forwards to the JSON constructor, and the result is typed as Corrupt rather than as the base
    /// type.
    /// </summary>
    public static Corrupt DeserializeCorrupt(SimpleJSON.JSONNode _json)
    {
        return new cfg.Corrupt(_json);
    }

    /// <summary>
    /// Nothing in this class bounds these five floats, so any numeric value read from JSON is kept
    /// as it is.
    /// </summary>
    public float CorruptSpeed { get; private set; }
    public float ClearSpeed { get; private set; }
    public float CorruptMaxPercent { get; private set; }
    public float CorruptBarIncPercent { get; private set; }
    public float CorruptBarDecPercent { get; private set; }
    /// <summary>
    /// These strings hold the JSON text exactly as read; this class neither loads nor checks what
    /// they name.
    /// </summary>
    public string FxWater { get; private set; }
    public string FxWaterSplash { get; private set; }
    public string FxFishJump { get; private set; }
    public string FxFishJumpWater { get; private set; }
    public string FxFishStruggle { get; private set; }
    public string FxFishSkillAppend { get; private set; }
    public string FxScreen { get; private set; }
    public string FxScreenWarning { get; private set; }
    public string BarBg { get; private set; }
    public string EdgeBg { get; private set; }
    public string FxBar { get; private set; }
    public string FxProgressInc { get; private set; }
    public string FxBarBottom { get; private set; }
    public string AudioScreen { get; private set; }
    public string AudioRewardFish { get; private set; }

    /// <summary>
    /// Type identifier for this subclass, returned by GetTypeId so an instance reports this type
    /// rather than its base.
    /// </summary>
    public const int __ID__ = -1675133459;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Only delegates to the base, because this class declares no table references of its own. Keep
    /// the base call if fields are added here.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    /// <summary>
    /// The strings declared here are not passed to the translator; only whatever the base
    /// translates is affected.
    /// </summary>
    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Lists the twenty own fields in declaration order, each followed by a comma. Null
        // strings, possible through the value constructor, print as empty.
        return "{ "
        + "CorruptSpeed:" + CorruptSpeed + ","
        + "ClearSpeed:" + ClearSpeed + ","
        + "CorruptMaxPercent:" + CorruptMaxPercent + ","
        + "CorruptBarIncPercent:" + CorruptBarIncPercent + ","
        + "CorruptBarDecPercent:" + CorruptBarDecPercent + ","
        + "FxWater:" + FxWater + ","
        + "FxWaterSplash:" + FxWaterSplash + ","
        + "FxFishJump:" + FxFishJump + ","
        + "FxFishJumpWater:" + FxFishJumpWater + ","
        + "FxFishStruggle:" + FxFishStruggle + ","
        + "FxFishSkillAppend:" + FxFishSkillAppend + ","
        + "FxScreen:" + FxScreen + ","
        + "FxScreenWarning:" + FxScreenWarning + ","
        + "BarBg:" + BarBg + ","
        + "EdgeBg:" + EdgeBg + ","
        + "FxBar:" + FxBar + ","
        + "FxProgressInc:" + FxProgressInc + ","
        + "FxBarBottom:" + FxBarBottom + ","
        + "AudioScreen:" + AudioScreen + ","
        + "AudioRewardFish:" + AudioRewardFish + ","
        + "}";
    }
}
}
