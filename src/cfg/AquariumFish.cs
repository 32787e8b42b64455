/*
 * Reads one fish record of tuning numbers from a SimpleJSON node: an integer ID, a float list of
 * growth times, values for selling, attacking and stealing, several probabilities, and a float
 * list of recovery times. Every field must be a JSON number, or an array of numbers for the two
 * lists, and the first failure throws SerializationException. Fields are read in declaration
 * order, so the throw happens at the earliest bad field. TranslateText and Resolve are empty, so
 * no method changes the properties after construction.
 */
namespace cfg
{
public sealed class AquariumFish :  Bright.Config.BeanBase 
{
    public AquariumFish(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        { var _json1 = _json["GrowthTime"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } GrowthTime = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (float)__e;  GrowthTime.Add(__v); }   }
        // Among the scalar values, only ID, SoldReward and AttackReward are read as int. The other
        // reward, probability and random fields are floats, so their fractions survive.
        if(!_json["SoldReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SoldReward = (int)_json["SoldReward"];
        if(!_json["SoldRewardRand"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SoldRewardRand = (float)_json["SoldRewardRand"];
        if(!_json["GrowthExtraSoldReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  GrowthExtraSoldReward = (float)_json["GrowthExtraSoldReward"];
        // Probability fields are stored as given; nothing here limits them to a range such as 0 to
        // 1.
        if(!_json["MutantProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MutantProb = (float)_json["MutantProb"];
        if(!_json["MutantExtraSoldReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MutantExtraSoldReward = (float)_json["MutantExtraSoldReward"];
        if(!_json["MutantGrowthExtraSoldReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MutantGrowthExtraSoldReward = (float)_json["MutantGrowthExtraSoldReward"];
        if(!_json["AttackReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AttackReward = (int)_json["AttackReward"];
        // StealProb, StealMutantProb and RealStealProb are read from separate keys, and the code
        // does not relate them to one another.
        if(!_json["StealProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StealProb = (float)_json["StealProb"];
        if(!_json["StealExtraReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StealExtraReward = (float)_json["StealExtraReward"];
        if(!_json["AttackMutantExtraReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AttackMutantExtraReward = (float)_json["AttackMutantExtraReward"];
        if(!_json["StealMutantProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StealMutantProb = (float)_json["StealMutantProb"];
        if(!_json["StealMutantExtraReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StealMutantExtraReward = (float)_json["StealMutantExtraReward"];
        if(!_json["StealRewardRand"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  StealRewardRand = (float)_json["StealRewardRand"];
        { var _json1 = _json["RecoveryTime"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } RecoveryTime = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (float)__e;  RecoveryTime.Add(__v); }   }
        // RealStealProb is read after the RecoveryTime list, so a bad list element throws before
        // this field is checked.
        if(!_json["RealStealProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RealStealProb = (float)_json["RealStealProb"];
        // GrowthTime and RecoveryTime above are each copied into a new float list in array order,
        // and an empty array gives an empty list. Keeping the node lets callers read the raw JSON
        // afterward.
        json = _json;
    }

    /// <summary>
    /// All seventeen parameters are assigned one to one with no validation. The two lists are
    /// shared with the caller by reference, and json stays null.
    /// </summary>
    public AquariumFish(int ID, System.Collections.Generic.List<float> GrowthTime, int SoldReward, float SoldRewardRand, float GrowthExtraSoldReward, float MutantProb, float MutantExtraSoldReward, float MutantGrowthExtraSoldReward, int AttackReward, float StealProb, float StealExtraReward, float AttackMutantExtraReward, float StealMutantProb, float StealMutantExtraReward, float StealRewardRand, System.Collections.Generic.List<float> RecoveryTime, float RealStealProb ) 
    {
        this.ID = ID;
        this.GrowthTime = GrowthTime;
        this.SoldReward = SoldReward;
        this.SoldRewardRand = SoldRewardRand;
        this.GrowthExtraSoldReward = GrowthExtraSoldReward;
        this.MutantProb = MutantProb;
        this.MutantExtraSoldReward = MutantExtraSoldReward;
        this.MutantGrowthExtraSoldReward = MutantGrowthExtraSoldReward;
        this.AttackReward = AttackReward;
        this.StealProb = StealProb;
        this.StealExtraReward = StealExtraReward;
        this.AttackMutantExtraReward = AttackMutantExtraReward;
        this.StealMutantProb = StealMutantProb;
        this.StealMutantExtraReward = StealMutantExtraReward;
        this.StealRewardRand = StealRewardRand;
        this.RecoveryTime = RecoveryTime;
        this.RealStealProb = RealStealProb;
    }

    /// <summary>
    /// This static factory only forwards to the JSON constructor, so it throws the same
    /// SerializationException.
    /// </summary>
    public static AquariumFish DeserializeAquariumFish(SimpleJSON.JSONNode _json)
    {
        return new cfg.AquariumFish(_json);
    }

    public int ID { get; private set; }
    public System.Collections.Generic.List<float> GrowthTime { get; private set; }
    public int SoldReward { get; private set; }
    public float SoldRewardRand { get; private set; }
    public float GrowthExtraSoldReward { get; private set; }
    public float MutantProb { get; private set; }
    public float MutantExtraSoldReward { get; private set; }
    public float MutantGrowthExtraSoldReward { get; private set; }
    public int AttackReward { get; private set; }
    public float StealProb { get; private set; }
    public float StealExtraReward { get; private set; }
    public float AttackMutantExtraReward { get; private set; }
    public float StealMutantProb { get; private set; }
    public float StealMutantExtraReward { get; private set; }
    public float StealRewardRand { get; private set; }
    public System.Collections.Generic.List<float> RecoveryTime { get; private set; }
    public float RealStealProb { get; private set; }
    /// <summary>
    /// This field is public and mutable, unlike the private-set properties, so any code can replace
    /// it.
    /// </summary>
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 1124687075;
    /// <summary>
    /// The type id is the fixed constant __ID__, the same for every instance.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// The body is empty, so _tables is not read and no field changes.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Entries appear in declaration order, each ending with a comma. The two lists use
    /// CollectionToString, and floats use the current culture's format.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "GrowthTime:" + Bright.Common.StringUtil.CollectionToString(GrowthTime) + ","
        + "SoldReward:" + SoldReward + ","
        + "SoldRewardRand:" + SoldRewardRand + ","
        + "GrowthExtraSoldReward:" + GrowthExtraSoldReward + ","
        + "MutantProb:" + MutantProb + ","
        + "MutantExtraSoldReward:" + MutantExtraSoldReward + ","
        + "MutantGrowthExtraSoldReward:" + MutantGrowthExtraSoldReward + ","
        + "AttackReward:" + AttackReward + ","
        + "StealProb:" + StealProb + ","
        + "StealExtraReward:" + StealExtraReward + ","
        + "AttackMutantExtraReward:" + AttackMutantExtraReward + ","
        + "StealMutantProb:" + StealMutantProb + ","
        + "StealMutantExtraReward:" + StealMutantExtraReward + ","
        + "StealRewardRand:" + StealRewardRand + ","
        + "RecoveryTime:" + Bright.Common.StringUtil.CollectionToString(RecoveryTime) + ","
        + "RealStealProb:" + RealStealProb + ","
        + "}";
    }
}
}
