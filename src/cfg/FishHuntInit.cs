/*
 * Holds one hunt-setup record read from JSON: an ID, a MapID and seven lists, six of ints plus
 * FishGrowthlist of floats. Every list block demands a JSON array whose elements are all numbers
 * and builds a new list sized to that array. The first type mismatch throws
 * SerializationException, and no record is returned. Nothing here checks that the lists have equal
 * lengths or that their IDs exist in other tables. Resolve is empty, so none of the integer IDs
 * become object references in this class.
 */
namespace cfg;

public sealed class FishHuntInit :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishHuntInit(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // After MapID, the seven list blocks run in this order: HuntResult, DropID, Fishlist,
        // FishQualitylist, FishQuatitylist, FishGrowthlist, FishMutantlist. Int lists go through
        // SimpleJSON's int conversion. FishGrowthlist keeps fractional values such as 1.5. An
        // empty array in any of them gives an empty list rather than null.
        if (!_json["MapID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MapID = (int)_json["MapID"];
        { if(!_json["HuntResult"].IsArray) { throw new Bright.Serialization.SerializationException(); } HuntResult = new System.Collections.Generic.List<int>(_json["HuntResult"].Count); foreach(SimpleJSON.JSONNode __e in _json["HuntResult"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; HuntResult.Add(__v); }   }
        { if(!_json["DropID"].IsArray) { throw new Bright.Serialization.SerializationException(); } DropID = new System.Collections.Generic.List<int>(_json["DropID"].Count); foreach(SimpleJSON.JSONNode __e in _json["DropID"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; DropID.Add(__v); }   }
        { if(!_json["Fishlist"].IsArray) { throw new Bright.Serialization.SerializationException(); } Fishlist = new System.Collections.Generic.List<int>(_json["Fishlist"].Count); foreach(SimpleJSON.JSONNode __e in _json["Fishlist"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; Fishlist.Add(__v); }   }
        { if(!_json["FishQualitylist"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishQualitylist = new System.Collections.Generic.List<int>(_json["FishQualitylist"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishQualitylist"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; FishQualitylist.Add(__v); }   }
        { if(!_json["FishQuatitylist"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishQuatitylist = new System.Collections.Generic.List<int>(_json["FishQuatitylist"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishQuatitylist"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; FishQuatitylist.Add(__v); }   }
        { if(!_json["FishGrowthlist"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishGrowthlist = new System.Collections.Generic.List<float>(_json["FishGrowthlist"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishGrowthlist"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } float __v; __v = (float)__e; FishGrowthlist.Add(__v); }   }
        { if(!_json["FishMutantlist"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishMutantlist = new System.Collections.Generic.List<int>(_json["FishMutantlist"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishMutantlist"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; FishMutantlist.Add(__v); }   }
        // Set only after all nine fields have been read and checked.
        json = _json;
    }

    /// <summary>
    /// Each list is kept by reference as passed, nothing is validated, and json stays null.
    /// </summary>
    public FishHuntInit(int ID, int MapID, System.Collections.Generic.List<int> HuntResult, System.Collections.Generic.List<int> DropID, System.Collections.Generic.List<int> Fishlist, System.Collections.Generic.List<int> FishQualitylist, System.Collections.Generic.List<int> FishQuatitylist, System.Collections.Generic.List<float> FishGrowthlist, System.Collections.Generic.List<int> FishMutantlist) 
    {
        this.ID = ID;
        this.MapID = MapID;
        this.HuntResult = HuntResult;
        this.DropID = DropID;
        this.Fishlist = Fishlist;
        this.FishQualitylist = FishQualitylist;
        this.FishQuatitylist = FishQuatitylist;
        this.FishGrowthlist = FishGrowthlist;
        this.FishMutantlist = FishMutantlist;
    }

    /// <summary>
    /// Static wrapper around the JSON constructor.
    /// </summary>
    public static FishHuntInit DeserializeFishHuntInit(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishHuntInit(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 对应mapcoloration表的ID，鱼图路径
    /// </summary>
    public int MapID { get; private set; }
    /// <summary>
    /// HuntResult and DropID are plain int lists; this class does no table lookup on them.
    /// </summary>
    public System.Collections.Generic.List<int> HuntResult { get; private set; }
    public System.Collections.Generic.List<int> DropID { get; private set; }
    /// <summary>
    /// MultiBaitsTypeList相关的鱼
    /// </summary>
    public System.Collections.Generic.List<int> Fishlist { get; private set; }
    /// <summary>
    /// MultiBaitsTypeList相关的鱼的品质
    /// </summary>
    public System.Collections.Generic.List<int> FishQualitylist { get; private set; }
    /// <summary>
    /// A separate property from FishQualitylist above. The two keys differ by one letter and are
    /// read from distinct JSON entries, so renaming either in the data breaks only its own block.
    /// </summary>
    public System.Collections.Generic.List<int> FishQuatitylist { get; private set; }
    /// <summary>
    /// 能成长的鱼：增长值
    /// </summary>
    public System.Collections.Generic.List<float> FishGrowthlist { get; private set; }
    /// <summary>
    /// 变异的鱼（变种）对应的掉落表ID
    /// </summary>
    public System.Collections.Generic.List<int> FishMutantlist { get; private set; }
    
    public const int __ID__ = 1274264027;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: the integer IDs held here stay unresolved.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints all nine properties in declaration order, with lists through CollectionToString and a
    /// comma after each entry.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "MapID:" + MapID + ","
        + "HuntResult:" + Bright.Common.StringUtil.CollectionToString(HuntResult) + ","
        + "DropID:" + Bright.Common.StringUtil.CollectionToString(DropID) + ","
        + "Fishlist:" + Bright.Common.StringUtil.CollectionToString(Fishlist) + ","
        + "FishQualitylist:" + Bright.Common.StringUtil.CollectionToString(FishQualitylist) + ","
        + "FishQuatitylist:" + Bright.Common.StringUtil.CollectionToString(FishQuatitylist) + ","
        + "FishGrowthlist:" + Bright.Common.StringUtil.CollectionToString(FishGrowthlist) + ","
        + "FishMutantlist:" + Bright.Common.StringUtil.CollectionToString(FishMutantlist) + ","
        + "}";
    }
}
