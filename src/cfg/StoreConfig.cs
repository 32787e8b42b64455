/*
 * Parses one store configuration row: an Id, an AutoRefresh string, a RefreshTimes count and two
 * integer lists, RefreshPrice and PriceTag. Every field is checked for its JSON type before it is
 * read, and SerializationException ends construction at the first mismatch. Nothing in the row is
 * localized or linked, so Resolve and TranslateText do nothing.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class StoreConfig : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -623303837;

	public StoreConfig(SimpleJSON.JSONNode _json) 
    {
		if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"]; 
		// AutoRefresh is kept as the raw string; nothing here parses its contents.
		if(!_json["AutoRefresh"].IsString) { throw new Bright.Serialization.SerializationException(); }  AutoRefresh = (string)_json["AutoRefresh"]; 
		if(!_json["RefreshTimes"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RefreshTimes = (int)_json["RefreshTimes"]; 
        {
            // Must be a JSON array of numbers. For example, [10, 20, 50] becomes a three-element
            // list in that order, and [] gives an empty list.
            var __json3 = _json["RefreshPrice"];
            if(!__json3.IsArray) { throw new Bright.Serialization.SerializationException(); }
            RefreshPrice = new System.Collections.Generic.List<int>(__json3.Count);
            foreach(SimpleJSON.JSONNode __e in __json3.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                RefreshPrice.Add(__v);
            }
        }
        {
            // Follows the same rule as RefreshPrice: a single non-number element throws.
            var __json4 = _json["PriceTag"];
            if(!__json4.IsArray) { throw new Bright.Serialization.SerializationException(); }
            PriceTag = new System.Collections.Generic.List<int>(__json4.Count);
            foreach(SimpleJSON.JSONNode __e in __json4.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                PriceTag.Add(__v);
            }
        }
    
        // Reached only when all five fields have passed their checks.
        json = _json;
    }

    /// <summary>
    /// The lists are stored as given rather than copied, and json stays null on this path.
    /// </summary>
    public StoreConfig(int Id, string AutoRefresh, int RefreshTimes, System.Collections.Generic.List<int> RefreshPrice, System.Collections.Generic.List<int> PriceTag ) 
    {
        this.Id = Id;
        this.AutoRefresh = AutoRefresh;
        this.RefreshTimes = RefreshTimes;
        this.RefreshPrice = RefreshPrice;
        this.PriceTag = PriceTag;
    }

    public static StoreConfig DeserializeStoreConfig(SimpleJSON.JSONNode _json)
    {
        return new StoreConfig(_json);
    }

    public int Id { get; private set; }
    public string AutoRefresh { get; private set; }
    public int RefreshTimes { get; private set; }
    public System.Collections.Generic.List<int> RefreshPrice { get; private set; }
    public System.Collections.Generic.List<int> PriceTag { get; private set; }
    
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Output looks like "{ Id:1,AutoRefresh:...,RefreshTimes:3,RefreshPrice:...,PriceTag:...,}",
    /// with a trailing comma after the last field.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "AutoRefresh:" + AutoRefresh + ","
        + "RefreshTimes:" + RefreshTimes + ","
        + "RefreshPrice:" + Bright.Common.StringUtil.CollectionToString(RefreshPrice) + ","
        + "PriceTag:" + Bright.Common.StringUtil.CollectionToString(PriceTag) + ","
        + "}";
    }
}
}
