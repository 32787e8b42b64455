/*
 * Builds a read-only aquarium setup record from one JSON object. The JSON constructor checks and
 * copies two integers and five integer lists. A second constructor takes the same values directly,
 * and the static Deserialize method only forwards to the JSON path. After construction the setters
 * are private, so the record can change only through the lists it exposes. Resolve and
 * TranslateText do nothing for this type, and ToString flattens every field into one string.
 */
namespace cfg
{
public sealed class AquariumInit :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads the fields in declaration order and throws a SerializationException with no message at
    /// the first key that fails its check. A scalar fails when it is not a number; a list fails
    /// when it is not an array or holds a non-numeric element. An empty array gives an empty list.
    /// Each list is created with the array's count as its capacity, so it does not regrow while
    /// being filled.
    /// </summary>
    public AquariumInit(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Count"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Count = (int)_json["Count"]; }
        { if(!_json["MapID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MapID = (int)_json["MapID"]; }
        { var __json0 = _json["Egglist"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Egglist = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; Egglist.Add(__v0); }   }
        { var __json0 = _json["Fishlist"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Fishlist = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; Fishlist.Add(__v0); }   }
        { var __json0 = _json["FishQualitylist"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } FishQualitylist = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FishQualitylist.Add(__v0); }   }
        { var __json0 = _json["FishQuatitylist"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } FishQuatitylist = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FishQuatitylist.Add(__v0); }   }
        { var __json0 = _json["FishMutantlist"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } FishMutantlist = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; FishMutantlist.Add(__v0); }   }
        // Reached only after every field parsed, so a thrown exception never leaves an object with
        // a stored source node.
        this.json = _json;
    }

    /// <summary>
    /// Stores the given list references as they are, so later edits the caller makes to those lists
    /// show up in this record. The json field stays null on this path.
    /// </summary>
    public AquariumInit(int Count, int MapID, System.Collections.Generic.List<int> Egglist, System.Collections.Generic.List<int> Fishlist, System.Collections.Generic.List<int> FishQualitylist, System.Collections.Generic.List<int> FishQuatitylist, System.Collections.Generic.List<int> FishMutantlist ) 
    {
        this.Count = Count;
        this.MapID = MapID;
        this.Egglist = Egglist;
        this.Fishlist = Fishlist;
        this.FishQualitylist = FishQualitylist;
        this.FishQuatitylist = FishQuatitylist;
        this.FishMutantlist = FishMutantlist;
    }

    public static AquariumInit DeserializeAquariumInit(SimpleJSON.JSONNode _json)
    {
        return new AquariumInit(_json);
    }

    public int Count { get; private set; }
    public int MapID { get; private set; }
    public System.Collections.Generic.List<int> Egglist { get; private set; }
    public System.Collections.Generic.List<int> Fishlist { get; private set; }
    public System.Collections.Generic.List<int> FishQualitylist { get; private set; }
    public System.Collections.Generic.List<int> FishQuatitylist { get; private set; }
    public System.Collections.Generic.List<int> FishMutantlist { get; private set; }
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// GetTypeId returns this fixed tag, which is the same for every instance of this class.
    /// </summary>
    public const int __ID__ = 1124780955;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Every field is followed by a comma, including the last one, so the text ends in ",}".
        // With Count 2 and MapID 5 the output starts "{ Count:2,MapID:5,Egglist:", followed by
        // what StringUtil.CollectionToString makes of each list.
        return "{ "
        + "Count:" + Count + ","
        + "MapID:" + MapID + ","
        + "Egglist:" + Bright.Common.StringUtil.CollectionToString(Egglist) + ","
        + "Fishlist:" + Bright.Common.StringUtil.CollectionToString(Fishlist) + ","
        + "FishQualitylist:" + Bright.Common.StringUtil.CollectionToString(FishQualitylist) + ","
        + "FishQuatitylist:" + Bright.Common.StringUtil.CollectionToString(FishQuatitylist) + ","
        + "FishMutantlist:" + Bright.Common.StringUtil.CollectionToString(FishMutantlist) + ","
        + "}";
    }
}

}
