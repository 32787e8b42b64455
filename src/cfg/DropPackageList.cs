/*
 * Parses three arrays from a JSON object: two int lists and one float list, read in turn. Each
 * array and each of its elements is type-checked, and the first mismatch throws a
 * SerializationException. The three lists are parsed independently, so nothing here makes their
 * lengths match.
 */
namespace cfg
{
public sealed class DropPackageList :  Bright.Config.BeanBase 
{
    public DropPackageList(SimpleJSON.JSONNode _json)
    {
        { var __json0 = _json["DropIDList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DropIDList = new System.Collections.Generic.List<System.Int32>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Int32 __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Int32)((System.Int32)__e0);  DropIDList.Add(__v0); }   }
        { var __json0 = _json["DropCountList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DropCountList = new System.Collections.Generic.List<System.Int32>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Int32 __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Int32)((System.Int32)__e0);  DropCountList.Add(__v0); }   }
        { var __json0 = _json["DropProbList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DropProbList = new System.Collections.Generic.List<System.Single>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { System.Single __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (System.Single)((System.Single)__e0);  DropProbList.Add(__v0); }   }   this.json = _json;
    }

    /// <summary>
    /// Keeps the three list references exactly as passed, with no length or null checks, and leaves
    /// json null.
    /// </summary>
    public DropPackageList(System.Collections.Generic.List<int> DropIDList, System.Collections.Generic.List<int> DropCountList, System.Collections.Generic.List<float> DropProbList ) 
    {
        this.DropIDList = DropIDList;
        this.DropCountList = DropCountList;
        this.DropProbList = DropProbList;
    }

    public static DropPackageList DeserializeDropPackageList(SimpleJSON.JSONNode _json)
    {
        return new DropPackageList(_json);
    }

    /// <summary>
    /// 所含物品的ID
    /// </summary>
    public System.Collections.Generic.List<int> DropIDList { get; private set; }
    /// <summary>
    /// 所含物品的数量
    /// </summary>
    public System.Collections.Generic.List<int> DropCountList { get; private set; }
    /// <summary>
    /// 所含物品ID的概率
    /// </summary>
    public System.Collections.Generic.List<float> DropProbList { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = -718824587;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No-op: the ids in DropIDList stay plain ints and are not looked up in any table.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Each list is printed through CollectionToString, followed by a comma, with a comma left
    /// before the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "DropIDList:" + Bright.Common.StringUtil.CollectionToString(DropIDList) + ","
        + "DropCountList:" + Bright.Common.StringUtil.CollectionToString(DropCountList) + ","
        + "DropProbList:" + Bright.Common.StringUtil.CollectionToString(DropProbList) + ","
        + "}";
    }
}

}
