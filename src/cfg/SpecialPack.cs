/*
 * Reads one gift pack row from a JSON node into typed properties. It throws SerializationException
 * at the first field that is absent or has the wrong JSON type. Title and Desc each arrive as an
 * object carrying a localization key and a default text, and TranslateText later replaces the text
 * using that key. Five fields are integer lists, each rebuilt in the order of its source array.
 * The second constructor fills the same properties from plain values with no checks.
 */
namespace cfg
{
///<summary>
///配置
///</summary>
public sealed class SpecialPack : Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the node the object was parsed from, set only after every field has passed. It is null
    /// for objects made with the field constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 795327058;

	public SpecialPack(SimpleJSON.JSONNode _json) 
    {
		// Each field is checked just before it is read, and construction stops at the first
		// failure. An absent key fails the check the same way a wrongly typed value does. Title
		// and Desc must each be an object shaped like {"key": "...", "text": "..."}, with both
		// parts strings.
		if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; 
        {if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title_l10n_key = (string)_json["Title"]["key"];}
        {if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"];}
        {if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc_l10n_key = (string)_json["Desc"]["key"];}
        {if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc = (string)_json["Desc"]["text"];}
        {
            // Each list field must be a JSON array whose every element is a number. An empty array
            // gives an empty list, while one quoted element such as "5" throws. The list capacity
            // is preset to the array's count.
            var __json3 = _json["DropID"];
            if(!__json3.IsArray) { throw new Bright.Serialization.SerializationException(); }
            DropID = new System.Collections.Generic.List<int>(__json3.Count);
            foreach(SimpleJSON.JSONNode __e in __json3.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                DropID.Add(__v);
            }
        }
        {
            // The JSON key is "IAP_ID", but the property it fills is IAPID.
            var __json4 = _json["IAP_ID"];
            if(!__json4.IsArray) { throw new Bright.Serialization.SerializationException(); }
            IAPID = new System.Collections.Generic.List<int>(__json4.Count);
            foreach(SimpleJSON.JSONNode __e in __json4.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                IAPID.Add(__v);
            }
        }
		if(!_json["ActivateItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ActivateItemId = (int)_json["ActivateItemId"]; 
		if(!_json["ActiveItemImg"].IsString) { throw new Bright.Serialization.SerializationException(); }  ActiveItemImg = (string)_json["ActiveItemImg"]; 
		if(!_json["EventItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EventItemId = (int)_json["EventItemId"]; 
        {
            var __json8 = _json["EventItemRequire"];
            if(!__json8.IsArray) { throw new Bright.Serialization.SerializationException(); }
            EventItemRequire = new System.Collections.Generic.List<int>(__json8.Count);
            foreach(SimpleJSON.JSONNode __e in __json8.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                EventItemRequire.Add(__v);
            }
        }
        {
            var __json9 = _json["DiscountList"];
            if(!__json9.IsArray) { throw new Bright.Serialization.SerializationException(); }
            DiscountList = new System.Collections.Generic.List<int>(__json9.Count);
            foreach(SimpleJSON.JSONNode __e in __json9.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                DiscountList.Add(__v);
            }
        }
		if(!_json["EventItemCountFirst"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  EventItemCountFirst = (int)_json["EventItemCountFirst"]; 
		if(!_json["CanBuyCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CanBuyCount = (int)_json["CanBuyCount"]; 
        {
            var __json12 = _json["EventItemGet"];
            if(!__json12.IsArray) { throw new Bright.Serialization.SerializationException(); }
            EventItemGet = new System.Collections.Generic.List<int>(__json12.Count);
            foreach(SimpleJSON.JSONNode __e in __json12.Children)
            {
                int __v;
                if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;
                EventItemGet.Add(__v);
            }
        }
    
        // Runs only after all checks pass, so a node that throws is never stored.
        json = _json;
    }

    /// <summary>
    /// The lists are stored by reference, not copied, so later changes to a passed list show
    /// through the properties. Title_l10n_key and Desc_l10n_key cannot be set here and stay null.
    /// </summary>
    public SpecialPack(int ID, string Title, string Desc, System.Collections.Generic.List<int> DropID, System.Collections.Generic.List<int> IAP_ID, int ActivateItemId, string ActiveItemImg, int EventItemId, System.Collections.Generic.List<int> EventItemRequire, System.Collections.Generic.List<int> DiscountList, int EventItemCountFirst, int CanBuyCount, System.Collections.Generic.List<int> EventItemGet ) 
    {
        this.ID = ID;
        this.Title = Title;
        this.Desc = Desc;
        this.DropID = DropID;
        this.IAPID = IAP_ID;
        this.ActivateItemId = ActivateItemId;
        this.ActiveItemImg = ActiveItemImg;
        this.EventItemId = EventItemId;
        this.EventItemRequire = EventItemRequire;
        this.DiscountList = DiscountList;
        this.EventItemCountFirst = EventItemCountFirst;
        this.CanBuyCount = CanBuyCount;
        this.EventItemGet = EventItemGet;
    }

    /// <summary>
    /// Named factory following the Deserialize&lt;Type&gt; pattern that the table classes call; it
    /// is equivalent to calling the JSON constructor.
    /// </summary>
    public static SpecialPack DeserializeSpecialPack(SimpleJSON.JSONNode _json)
    {
        return new SpecialPack(_json);
    }

    /// <summary>
    /// 大礼包ID;ID
    /// </summary>
    public int ID { get; private set; }
    public string Title { get; private set; }
    /// <summary>
    /// Get-only, so it can be assigned only inside the JSON constructor.
    /// </summary>
    public string Title_l10n_key {get;}
    public string Desc { get; private set; }
    public string Desc_l10n_key {get;}
    /// <summary>
    /// 物品列表
    /// </summary>
    public System.Collections.Generic.List<int> DropID { get; private set; }
    /// <summary>
    /// IAP_ID列表;IAP列表
    /// </summary>
    public System.Collections.Generic.List<int> IAPID { get; private set; }
    /// <summary>
    /// 激活特效的道具ID
    /// </summary>
    public int ActivateItemId { get; private set; }
    /// <summary>
    /// 激活特效的道具图标
    /// </summary>
    public string ActiveItemImg { get; private set; }
    /// <summary>
    /// 出现主线支线活动礼包时需要的事件道具ID
    /// </summary>
    public int EventItemId { get; private set; }
    /// <summary>
    /// 需要集齐的道具列表
    /// </summary>
    public System.Collections.Generic.List<int> EventItemRequire { get; private set; }
    /// <summary>
    /// 不同玩法第一次打开时显示折扣,折扣商品db表
    /// </summary>
    public System.Collections.Generic.List<int> DiscountList { get; private set; }
    /// <summary>
    /// 首次购买折扣商品需要的EventItemRequire数量
    /// </summary>
    public int EventItemCountFirst { get; private set; }
    /// <summary>
    /// 可购买次数
    /// </summary>
    public int CanBuyCount { get; private set; }
    /// <summary>
    /// 活动内带的礼包道具
    /// </summary>
    public System.Collections.Generic.List<int> EventItemGet { get; private set; }
    
    /// <summary>
    /// Returns the fixed __ID__ that identifies this bean type.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No field of this record refers to another table, so there is nothing to link.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator receives the localization key and the current text, and its return value
    /// replaces the text. For example, translator("k1", "Hello") returning "Bonjour" sets Title to
    /// "Bonjour". A second call passes the already translated text as the second argument.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Desc = translator(Desc_l10n_key, Desc);
    }

    /// <summary>
    /// Produces "{ ID:1,Title:...,}" with a comma after every field, including the last. List
    /// fields are formatted through CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Title:" + Title + ","
        + "Desc:" + Desc + ","
        + "DropID:" + Bright.Common.StringUtil.CollectionToString(DropID) + ","
        + "IAPID:" + Bright.Common.StringUtil.CollectionToString(IAPID) + ","
        + "ActivateItemId:" + ActivateItemId + ","
        + "ActiveItemImg:" + ActiveItemImg + ","
        + "EventItemId:" + EventItemId + ","
        + "EventItemRequire:" + Bright.Common.StringUtil.CollectionToString(EventItemRequire) + ","
        + "DiscountList:" + Bright.Common.StringUtil.CollectionToString(DiscountList) + ","
        + "EventItemCountFirst:" + EventItemCountFirst + ","
        + "CanBuyCount:" + CanBuyCount + ","
        + "EventItemGet:" + Bright.Common.StringUtil.CollectionToString(EventItemGet) + ","
        + "}";
    }
}
}
