/*
 * Defines sealed configuration records in the cfg namespace. Each one is built from one SimpleJSON
 * node by a constructor that checks the JSON type of every expected field in order and throws
 * Bright.Serialization.SerializationException at the first mismatch. On success it keeps the
 * source node in a public json field. A second constructor takes the values directly and leaves
 * json unset, and each static Deserialize method only forwards to the JSON constructor. After
 * loading, TranslateText swaps in localized strings through a key-plus-fallback translator,
 * Resolve does nothing beyond any base call, and GetTypeId returns a fixed constant that differs
 * for each class here.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
/// <summary>
/// FishBuffType variant holding one integer quality and three float luck values. The base
/// constructor runs on the same node before any of these fields are read.
/// </summary>
public sealed class MoreFish : cfg.FishBuffType
{
    /// <summary>
    /// Source node kept after a successful JSON load. Nothing else in the class assigns it, so it
    /// stays null when the value constructor is used.
    /// </summary>
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Reads Quality, FishLuckBasic, FishLuckParam and ModifierToFishLuck in that order. Any that
    /// is not a JSON number throws SerializationException and no object is produced, so an error in
    /// an earlier field hides errors in later ones. Quality is cast to int and the other three to
    /// float.
    /// </summary>
    public MoreFish(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];  }
        { if(!_json["FishLuckBasic"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishLuckBasic = (float)_json["FishLuckBasic"];  }
        { if(!_json["FishLuckParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishLuckParam = (float)_json["FishLuckParam"];  }
        { if(!_json["ModifierToFishLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ModifierToFishLuck = (float)_json["ModifierToFishLuck"];  }
        
        // Runs only after every check above has passed, so a returned object always carries the
        // node it was read from.
        json = _json;
    }

    /// <summary>
    /// Builds the record from plain values with no checks and calls the parameterless base
    /// constructor instead of the node-based one. The json field is left null.
    /// </summary>
    public MoreFish(int Quality, float FishLuckBasic, float FishLuckParam, float ModifierToFishLuck ) : base() {
        this.Quality = Quality;
        this.FishLuckBasic = FishLuckBasic;
        this.FishLuckParam = FishLuckParam;
        this.ModifierToFishLuck = ModifierToFishLuck;
    }

    /// <summary>
    /// Thin factory over the JSON constructor. A SerializationException thrown there reaches the
    /// caller unchanged.
    /// </summary>
    public static MoreFish DeserializeMoreFish(JSONNode _json)
    {
        return new cfg.MoreFish(_json);
    }

    public int Quality { get; private set; }
    public float FishLuckBasic { get; private set; }
    public float FishLuckParam { get; private set; }
    public float ModifierToFishLuck { get; private set; }
    /// <summary>
    /// Returned by GetTypeId. It differs from every other type constant in this set of classes, so
    /// it can tell this subclass apart from its siblings at run time.
    /// </summary>
    public const int __ID__ = -154708115;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Adds no references of its own; only the base class's resolution runs against the loaded
    /// tables.
    /// </summary>
    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    /// <summary>
    /// This subclass has no localized text, so only the base translation runs.
    /// </summary>
    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Puts a comma after every field, including the last. For example, Quality 2 with luck values
    /// 1, 0.5 and 0 gives { Quality:2,FishLuckBasic:1,FishLuckParam:0.5,ModifierToFishLuck:0,},
    /// with the floats formatted in the current culture.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Quality:" + Quality + ","
        + "FishLuckBasic:" + FishLuckBasic + ","
        + "FishLuckParam:" + FishLuckParam + ","
        + "ModifierToFishLuck:" + ModifierToFishLuck + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// FishBuffType variant holding an integer list and a float list, both read from JSON arrays.
/// </summary>
public sealed class MoreFishingCash : cfg.FishBuffType
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Each key must hold a JSON array whose every element is a number, and one bad element throws
    /// and discards the whole object. Lists are pre-sized to the array count, and an empty array
    /// yields an empty list, not null. The two lengths are never compared, so Quality [1,2,3] with
    /// Param [0.5] loads as given.
    /// </summary>
    public MoreFishingCash(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { var _json1 = _json["Quality"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } Quality = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e; }  Quality.Add(__v);   }   }
        { var _json1 = _json["Param"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } Param = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e; }  Param.Add(__v);   }   }
        
        json = _json;
    }

    /// <summary>
    /// Stores the caller's list references as they are, without copying or null checks. Later
    /// changes the caller makes to those lists show through Quality and Param.
    /// </summary>
    public MoreFishingCash(System.Collections.Generic.List<int> Quality, System.Collections.Generic.List<float> Param ) : base() {
        this.Quality = Quality;
        this.Param = Param;
    }

    /// <summary>
    /// Forwards to the JSON constructor; any SerializationException propagates.
    /// </summary>
    public static MoreFishingCash DeserializeMoreFishingCash(JSONNode _json)
    {
        return new cfg.MoreFishingCash(_json);
    }

    public System.Collections.Generic.List<int> Quality { get; private set; }
    public System.Collections.Generic.List<float> Param { get; private set; }
    public const int __ID__ = 1617406504;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Formats both lists through Bright.Common.StringUtil.CollectionToString, each followed by
        // a comma.
        return "{ "
        + "Quality:" + Bright.Common.StringUtil.CollectionToString(Quality) + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// DiggingItemProp variant with no fields of its own; any data it carries comes from the base
/// class.
/// </summary>
public sealed class Normal : cfg.DiggingItemProp
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Reads nothing beyond what the base constructor reads from the node; it only keeps the node.
    /// </summary>
    public Normal(SimpleJSON.JSONNode _json) : base(_json) 
    {
        
        json = _json;
    }

    /// <summary>
    /// Calls the parameterless base constructor; json stays null.
    /// </summary>
    public Normal() : base() {
    }

    public static Normal DeserializeNormal(JSONNode _json)
    {
        return new cfg.Normal(_json);
    }

    public const int __ID__ = -1955878649;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Always yields "{ }", since the class adds no fields to print.
        return "{ "
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Notification row with a numeric ID and Type, a time string, and two localized strings, Title and
/// Content. Each localized string is loaded as a key plus fallback text.
/// </summary>
public sealed class Notification : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Expects ID and Type as numbers and NotTime as a string, which is stored without parsing.
    /// Title and Content must be objects whose key and text are both strings. For example, Title
    /// {"key":"n_1","text":"Hello"} sets Title_l10n_key to n_1 and Title to Hello. The first failed
    /// check throws SerializationException.
    /// </summary>
    public Notification(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];  }
        { if(!_json["NotTime"].IsString) { throw new Bright.Serialization.SerializationException(); }  NotTime = (string)_json["NotTime"];  }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"];  }
        { if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = (string)_json["Title"]["text"]; }
        { if(!_json["Content"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Content_l10n_key = (string)_json["Content"]["key"];  }
        { if(!_json["Content"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Content = (string)_json["Content"]["text"]; }
        
        json = _json;
    }

    /// <summary>
    /// Sets only the display values. Title_l10n_key and Content_l10n_key are get-only and settable
    /// only inside a constructor, so on this path they stay null and TranslateText later hands the
    /// translator null keys.
    /// </summary>
    public Notification(int ID, int Type, string NotTime, string Title, string Content ) {
        this.ID = ID;
        this.Type = Type;
        this.NotTime = NotTime;
        this.Title = Title;
        this.Content = Content;
    }

    public static Notification DeserializeNotification(JSONNode _json)
    {
        return new cfg.Notification(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public string NotTime { get; private set; }
    /// <summary>
    /// Holds the fallback text after loading and whatever the translator returned after
    /// TranslateText. The private setter exists so TranslateText can overwrite it.
    /// </summary>
    public string Title { get; private set; }
        /// <summary>
        /// Get-only, so fixed once construction ends; TranslateText reads it as the lookup key for
        /// Title.
        /// </summary>
        public string Title_l10n_key { get; }
        public string Content { get; private set; }
        public string Content_l10n_key { get; }
        public const int __ID__ = 759553291;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty, because no field here refers to a row in another table.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Replaces each string with translator(key, current text), in the order Title then Content.
    /// Because the current text is passed in, a second call hands the translator already translated
    /// text instead of the original fallback.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Content = translator(Content_l10n_key, Content);
    }

    public override string ToString()
    {
        // Prints the display strings but not their localization keys; each field ends with a
        // comma.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "NotTime:" + NotTime + ","
        + "Title:" + Title + ","
        + "Content:" + Content + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Purchasable pack row: a localized title and description, several resource name strings, a
/// purchase limit, reward and store identifiers, and a float rebate.
/// </summary>
public sealed class Pack : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Checks run top to bottom and the first failure throws SerializationException. JSON keys
    /// Purchase_MaxNumber and IAP_ID fill PurchaseMaxNumber and IAPID; every other property matches
    /// its key. Title and Desc must be objects with string key and text, and Rebate is read as a
    /// float with no range check.
    /// </summary>
    public Pack(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"];  }
        { if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = (string)_json["Title"]["text"]; }
        { if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc_l10n_key = (string)_json["Desc"]["key"];  }
        { if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc = (string)_json["Desc"]["text"]; }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];  }
        { if(!_json["Panel"].IsString) { throw new Bright.Serialization.SerializationException(); }  Panel = (string)_json["Panel"];  }
        { if(!_json["TitleBg"].IsString) { throw new Bright.Serialization.SerializationException(); }  TitleBg = (string)_json["TitleBg"];  }
        { if(!_json["ContentBg"].IsString) { throw new Bright.Serialization.SerializationException(); }  ContentBg = (string)_json["ContentBg"];  }
        { if(!_json["Purchase_MaxNumber"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PurchaseMaxNumber = (int)_json["Purchase_MaxNumber"];  }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];  }
        { if(!_json["IAP_ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  IAPID = (int)_json["IAP_ID"];  }
        { if(!_json["Rebate"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Rebate = (float)_json["Rebate"];  }
        
        json = _json;
    }

    /// <summary>
    /// Parameter names keep the underscored JSON spelling. Title_l10n_key and Desc_l10n_key are not
    /// set here and stay null, and json is left null as well.
    /// </summary>
    public Pack(int ID, string Title, string Desc, string Icon, string Panel, string TitleBg, string ContentBg, int Purchase_MaxNumber, int DropID, int IAP_ID, float Rebate ) {
        this.ID = ID;
        this.Title = Title;
        this.Desc = Desc;
        this.Icon = Icon;
        this.Panel = Panel;
        this.TitleBg = TitleBg;
        this.ContentBg = ContentBg;
        this.PurchaseMaxNumber = Purchase_MaxNumber;
        this.DropID = DropID;
        this.IAPID = IAP_ID;
        this.Rebate = Rebate;
    }

    public static Pack DeserializePack(JSONNode _json)
    {
        return new cfg.Pack(_json);
    }

    /// <summary>
    /// 礼包ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; private set; }
        /// <summary>
        /// Lookup key passed to the translator for Title; fixed after construction.
        /// </summary>
        public string Title_l10n_key { get; }
        /// <summary>
        /// 礼包描述文本
        /// </summary>
        public string Desc { get; private set; }
        /// <summary>
        /// Lookup key passed to the translator for Desc; fixed after construction.
        /// </summary>
        public string Desc_l10n_key { get; }
        /// <summary>
        /// 礼包图标
        /// </summary>
        public string Icon { get; private set; }
        /// <summary>
        /// 礼包预制体
        /// </summary>
        public string Panel { get; private set; }
        /// <summary>
        /// 标题栏背景图
        /// </summary>
        public string TitleBg { get; private set; }
        /// <summary>
        /// 背景图片资源路径
        /// </summary>
        public string ContentBg { get; private set; }
        /// <summary>
        /// 最大购买次数，0无限次
        /// </summary>
        public int PurchaseMaxNumber { get; private set; }
        /// <summary>
        /// 奖励ID
        /// </summary>
        public int DropID { get; private set; }
        /// <summary>
        /// 礼包的IAPID
        /// </summary>
        public int IAPID { get; private set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public float Rebate { get; private set; }
        public const int __ID__ = 2479673;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Translates Title and then Desc through translator(key, current text). Icon, Panel and the
    /// background names are resource strings and are left unchanged.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        // Prints all eleven values but neither localization key. For example, a row with ID 5
        // starts { ID:5,Title:... and ends Rebate:0.8,}.
        return "{ "
        + "ID:" + ID + ","
        + "Title:" + Title + ","
        + "Desc:" + Desc + ","
        + "Icon:" + Icon + ","
        + "Panel:" + Panel + ","
        + "TitleBg:" + TitleBg + ","
        + "ContentBg:" + ContentBg + ","
        + "PurchaseMaxNumber:" + PurchaseMaxNumber + ","
        + "DropID:" + DropID + ","
        + "IAPID:" + IAPID + ","
        + "Rebate:" + Rebate + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Picture row: an image name, a localized title, a quality number and a tradable flag.
/// </summary>
public sealed class Picture : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// IsTradable must be a JSON true or false, so a number such as 0 or 1 fails IsBoolean and
    /// throws. Title must be an object with string key and text, and the other fields follow their
    /// number or string checks in order.
    /// </summary>
    public Picture(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Image"].IsString) { throw new Bright.Serialization.SerializationException(); }  Image = (string)_json["Image"];  }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"];  }
        { if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = (string)_json["Title"]["text"]; }
        { if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];  }
        { if(!_json["IsTradable"].IsBoolean) { throw new Bright.Serialization.SerializationException(); }  IsTradable = (bool)_json["IsTradable"];  }
        
        json = _json;
    }

    /// <summary>
    /// Title_l10n_key is not set here and stays null, so TranslateText would pass the translator a
    /// null key.
    /// </summary>
    public Picture(int ID, string Image, string Title, int Quality, bool IsTradable ) {
        this.ID = ID;
        this.Image = Image;
        this.Title = Title;
        this.Quality = Quality;
        this.IsTradable = IsTradable;
    }

    public static Picture DeserializePicture(JSONNode _json)
    {
        return new cfg.Picture(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 图像
    /// </summary>
    public string Image { get; private set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; private set; }
        /// <summary>
        /// Lookup key for Title; fixed after construction.
        /// </summary>
        public string Title_l10n_key { get; }
        /// <summary>
        /// 品位
        /// </summary>
        public int Quality { get; private set; }
        /// <summary>
        /// 是否可交易
        /// </summary>
        public bool IsTradable { get; private set; }
        public const int __ID__ = 1086911710;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Only Title is translated; Image is kept as loaded.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
    }

    public override string ToString()
    {
        // Booleans print as True or False, following bool.ToString.
        return "{ "
        + "ID:" + ID + ","
        + "Image:" + Image + ","
        + "Title:" + Title + ","
        + "Quality:" + Quality + ","
        + "IsTradable:" + IsTradable + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Row tying a Token value to the list of multipliers usable at it and a default multiplier.
/// </summary>
public sealed class PokerMagnification : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Token and DefultMagnification must be numbers, and PokerMagnificationList must be an array
    /// of numbers. Nothing here checks that the default appears in the list or that any value lies
    /// in the ranges noted on the properties.
    /// </summary>
    public PokerMagnification(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Token"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Token = (int)_json["Token"];  }
        { var _json1 = _json["PokerMagnificationList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } PokerMagnificationList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e; }  PokerMagnificationList.Add(__v);   }   }
        { if(!_json["DefultMagnification"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DefultMagnification = (int)_json["DefultMagnification"];  }
        
        json = _json;
    }

    /// <summary>
    /// Stores the caller's list reference without copying, so later edits to that list show through
    /// the property.
    /// </summary>
    public PokerMagnification(int Token, System.Collections.Generic.List<int> PokerMagnificationList, int DefultMagnification ) {
        this.Token = Token;
        this.PokerMagnificationList = PokerMagnificationList;
        this.DefultMagnification = DefultMagnification;
    }

    public static PokerMagnification DeserializePokerMagnification(JSONNode _json)
    {
        return new cfg.PokerMagnification(_json);
    }

    /// <summary>
    /// Token  - 200 ~ 10000 
    /// </summary>
    public int Token { get; private set; }
    /// <summary>
    /// 已解锁可使用倍率  -2倍 ~ 50 倍
    /// </summary>
    public System.Collections.Generic.List<int> PokerMagnificationList { get; private set; }
    /// <summary>
    /// 默认倍率
    /// </summary>
    public int DefultMagnification { get; private set; }
    public const int __ID__ = -745916438;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty: no field refers to another table.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// No localized fields, so nothing is translated.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The list is formatted through StringUtil.CollectionToString; every field is followed by
        // a comma.
        return "{ "
        + "Token:" + Token + ","
        + "PokerMagnificationList:" + Bright.Common.StringUtil.CollectionToString(PokerMagnificationList) + ","
        + "DefultMagnification:" + DefultMagnification + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Game-play row with an integer multiplier, two float probabilities and two integer reward
/// amounts.
/// </summary>
public sealed class PokerNumberGamePlay : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Mag, Reward and ExtraReward are cast to int, and the two probabilities to float. Nothing
    /// checks that each probability lies between 0 and 1 or that their sum stays at or below 1. The
    /// first non-numeric field throws.
    /// </summary>
    public PokerNumberGamePlay(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Mag"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Mag = (int)_json["Mag"];  }
        { if(!_json["SpCard1Prob"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpCard1Prob = (float)_json["SpCard1Prob"];  }
        { if(!_json["SpCard2Prob"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpCard2Prob = (float)_json["SpCard2Prob"];  }
        { if(!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"];  }
        { if(!_json["ExtraReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExtraReward = (int)_json["ExtraReward"];  }
        
        json = _json;
    }

    /// <summary>
    /// Takes the values as given with no checks; json stays null.
    /// </summary>
    public PokerNumberGamePlay(int ID, int Mag, float SpCard1Prob, float SpCard2Prob, int Reward, int ExtraReward ) {
        this.ID = ID;
        this.Mag = Mag;
        this.SpCard1Prob = SpCard1Prob;
        this.SpCard2Prob = SpCard2Prob;
        this.Reward = Reward;
        this.ExtraReward = ExtraReward;
    }

    public static PokerNumberGamePlay DeserializePokerNumberGamePlay(JSONNode _json)
    {
        return new cfg.PokerNumberGamePlay(_json);
    }

    /// <summary>
    /// 玩法ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 该玩法所需倍数
    /// </summary>
    public int Mag { get; private set; }
    /// <summary>
    /// 初始为特殊卡1的概率
    /// </summary>
    public float SpCard1Prob { get; private set; }
    /// <summary>
    /// 初始为特殊卡2的概率
    /// </summary>
    public float SpCard2Prob { get; private set; }
    /// <summary>
    /// 玩法基础奖励
    /// </summary>
    public int Reward { get; private set; }
    /// <summary>
    /// 玩法额外奖励
    /// </summary>
    public int ExtraReward { get; private set; }
    public const int __ID__ = 1430188264;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // The two probabilities print in current-culture float format, e.g. SpCard1Prob:0.25,
        // followed by a comma.
        return "{ "
        + "ID:" + ID + ","
        + "Mag:" + Mag + ","
        + "SpCard1Prob:" + SpCard1Prob + ","
        + "SpCard2Prob:" + SpCard2Prob + ","
        + "Reward:" + Reward + ","
        + "ExtraReward:" + ExtraReward + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Row of three numeric lists under one ID: integer weights and two float probability lists.
/// </summary>
public sealed class PokerNumberProb : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Each of Weight, WinForBig and WinForSmall must be an array of numbers and is built on its
    /// own. Their lengths are never compared, so code that indexes them together cannot rely on
    /// them matching. An empty array gives an empty list.
    /// </summary>
    public PokerNumberProb(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { var _json1 = _json["Weight"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } Weight = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e; }  Weight.Add(__v);   }   }
        { var _json1 = _json["WinForBig"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } WinForBig = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e; }  WinForBig.Add(__v);   }   }
        { var _json1 = _json["WinForSmall"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } WinForSmall = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (float)__e; }  WinForSmall.Add(__v);   }   }
        
        json = _json;
    }

    /// <summary>
    /// Keeps all three caller list references as they are, so the caller and this object share
    /// them.
    /// </summary>
    public PokerNumberProb(int ID, System.Collections.Generic.List<int> Weight, System.Collections.Generic.List<float> WinForBig, System.Collections.Generic.List<float> WinForSmall ) {
        this.ID = ID;
        this.Weight = Weight;
        this.WinForBig = WinForBig;
        this.WinForSmall = WinForSmall;
    }

    public static PokerNumberProb DeserializePokerNumberProb(JSONNode _json)
    {
        return new cfg.PokerNumberProb(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 权重值
    /// </summary>
    public System.Collections.Generic.List<int> Weight { get; private set; }
    /// <summary>
    /// 赢的概率（大）
    /// </summary>
    public System.Collections.Generic.List<float> WinForBig { get; private set; }
    /// <summary>
    /// 赢的概率（小）
    /// </summary>
    public System.Collections.Generic.List<float> WinForSmall { get; private set; }
    public const int __ID__ = 1792881399;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // All three lists go through StringUtil.CollectionToString in declaration order.
        return "{ "
        + "ID:" + ID + ","
        + "Weight:" + Bright.Common.StringUtil.CollectionToString(Weight) + ","
        + "WinForBig:" + Bright.Common.StringUtil.CollectionToString(WinForBig) + ","
        + "WinForSmall:" + Bright.Common.StringUtil.CollectionToString(WinForSmall) + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Pack row with a purchase limit, a VIP bonus count and a list of integer lists.
/// </summary>
public sealed class PokerPack : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// PackList must be an array of arrays of numbers. For example, [[101,102],[201]] becomes two
    /// inner lists holding two ints and one int. A bare number at the outer level, as in
    /// [101,[201]], fails the inner IsArray check and throws. Empty inner arrays give empty inner
    /// lists.
    /// </summary>
    public PokerPack(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["MaxPurchaseCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MaxPurchaseCount = (int)_json["MaxPurchaseCount"];  }
        { if(!_json["VIPBonusForNextType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VIPBonusForNextType = (int)_json["VIPBonusForNextType"];  }
        { var _json1 = _json["PackList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } PackList = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { System.Collections.Generic.List<int> __v; { var _json2 = __e; if(!_json2.IsArray) { throw new Bright.Serialization.SerializationException(); } __v = new System.Collections.Generic.List<int>(_json2.Count); foreach(SimpleJSON.JSONNode __e2 in _json2.Children) { int __v2; { if(!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v2 = (int)__e2; }  __v.Add(__v2);   }  }  PackList.Add(__v);   }   }
        
        json = _json;
    }

    /// <summary>
    /// Stores the outer list reference; the inner lists stay shared with the caller too, since none
    /// are copied.
    /// </summary>
    public PokerPack(int ID, int MaxPurchaseCount, int VIPBonusForNextType, System.Collections.Generic.List<System.Collections.Generic.List<int>> PackList ) {
        this.ID = ID;
        this.MaxPurchaseCount = MaxPurchaseCount;
        this.VIPBonusForNextType = VIPBonusForNextType;
        this.PackList = PackList;
    }

    public static PokerPack DeserializePokerPack(JSONNode _json)
    {
        return new cfg.PokerPack(_json);
    }

    /// <summary>
    /// 包ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 最大购买次数
    /// </summary>
    public int MaxPurchaseCount { get; private set; }
    /// <summary>
    /// 更高类型VIP免费额外购买次数
    /// </summary>
    public int VIPBonusForNextType { get; private set; }
    /// <summary>
    /// 每个包的IAPID
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<int>> PackList { get; private set; }
    public const int __ID__ = 788901266;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The nested list is passed whole to StringUtil.CollectionToString, so how the inner lists
    /// print depends on that helper.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "MaxPurchaseCount:" + MaxPurchaseCount + ","
        + "VIPBonusForNextType:" + VIPBonusForNextType + ","
        + "PackList:" + Bright.Common.StringUtil.CollectionToString(PackList) + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Row pairing an ID with a point count.
/// </summary>
public sealed class PokerPointConfig : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Both values must be JSON numbers and are cast to int; ID is checked first.
    /// </summary>
    public PokerPointConfig(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["PointCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PointCount = (int)_json["PointCount"];  }
        
        json = _json;
    }

    public PokerPointConfig(int ID, int PointCount ) {
        this.ID = ID;
        this.PointCount = PointCount;
    }

    public static PokerPointConfig DeserializePokerPointConfig(JSONNode _json)
    {
        return new cfg.PokerPointConfig(_json);
    }

    /// <summary>
    /// 任务ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 任务积分
    /// </summary>
    public int PointCount { get; private set; }
    public const int __ID__ = -1185750183;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For ID 1 and PointCount 10 this gives { ID:1,PointCount:10,}.
        return "{ "
        + "ID:" + ID + ","
        + "PointCount:" + PointCount + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Reward-step row: a task ID, a required count, a reward ID and a next-target number.
/// </summary>
public sealed class PokerPointReward : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Reads TaskID, PointsRequired, DropID and NextTarget in that order, each as an int, and
    /// throws at the first non-number. DropID and NextTarget stay plain numbers, and Resolve below
    /// is empty, so no referenced row is looked up or verified when tables load.
    /// </summary>
    public PokerPointReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["TaskID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskID = (int)_json["TaskID"];  }
        { if(!_json["PointsRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PointsRequired = (int)_json["PointsRequired"];  }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];  }
        { if(!_json["NextTarget"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextTarget = (int)_json["NextTarget"];  }
        
        json = _json;
    }

    /// <summary>
    /// Takes the four values as given; json stays null.
    /// </summary>
    public PokerPointReward(int TaskID, int PointsRequired, int DropID, int NextTarget ) {
        this.TaskID = TaskID;
        this.PointsRequired = PointsRequired;
        this.DropID = DropID;
        this.NextTarget = NextTarget;
    }

    public static PokerPointReward DeserializePokerPointReward(JSONNode _json)
    {
        return new cfg.PokerPointReward(_json);
    }

    /// <summary>
    /// 任务 ID
    /// </summary>
    public int TaskID { get; private set; }
    /// <summary>
    /// 需要次数
    /// </summary>
    public int PointsRequired { get; private set; }
    /// <summary>
    /// 奖励 ID
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 次级目标
    /// </summary>
    public int NextTarget { get; private set; }
    public const int __ID__ = -765284538;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Prints all four values, each followed by a comma, e.g. {
        // TaskID:3,PointsRequired:5,DropID:20,NextTarget:4,}.
        return "{ "
        + "TaskID:" + TaskID + ","
        + "PointsRequired:" + PointsRequired + ","
        + "DropID:" + DropID + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}

}



namespace cfg
{
/// <summary>
/// Special-card row with an ID, a numeric type, a resource string and one integer parameter.
/// </summary>
public sealed class PokerSpecialCard : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// ID, Type and Parameter1 must be numbers and Resource a string; the values are stored without
    /// being interpreted, and the first failed check throws SerializationException.
    /// </summary>
    public PokerSpecialCard(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];  }
        { if(!_json["Resource"].IsString) { throw new Bright.Serialization.SerializationException(); }  Resource = (string)_json["Resource"];  }
        { if(!_json["Parameter1"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Parameter1 = (int)_json["Parameter1"];  }
        
        json = _json;
    }

    /// <summary>
    /// Stores the four values with no checks; json stays null.
    /// </summary>
    public PokerSpecialCard(int ID, int Type, string Resource, int Parameter1 ) {
        this.ID = ID;
        this.Type = Type;
        this.Resource = Resource;
        this.Parameter1 = Parameter1;
    }

    public static PokerSpecialCard DeserializePokerSpecialCard(JSONNode _json)
    {
        return new cfg.PokerSpecialCard(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public string Resource { get; private set; }
    public int Parameter1 { get; private set; }
    public const int __ID__ = -1852131888;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Resource is printed as stored, so a null Resource from the value constructor prints as
        // an empty text, giving Resource:, in the output.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Resource:" + Resource + ","
        + "Parameter1:" + Parameter1 + ","
        + "}";
    }
}

}
