/*
 * Reads a record from a JSON node: an integer CardBoxID and three arrays, two of integers and one
 * of strings. The field itself and every array element are checked for type, and any mismatch
 * throws SerializationException, so no object is produced. The raw node is kept in json. ToString
 * renders the three lists with StringUtil.CollectionToString.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System. Linq;
using Bright.Common;
using Bright.Serialization;

namespace cfg
{
    public sealed partial class GeneralCardWeight :  Bright.Config.BeanBase 
    {
        /// <summary>
        /// Assigned only by the JSON constructor, after all four fields have parsed; the value
        /// constructor leaves it null.
        /// </summary>
        public SimpleJSON.JSONNode json;
        public const int __ID__ = -1423490928;
        public GeneralCardWeight(SimpleJSON.JSONNode _json) 
        {
            // Each list field below is checked to be an array, then a list is sized to the array's
            // Count and filled element by element. An empty array gives an empty list, not null,
            // and one bad element such as a string inside Weight rejects the whole record.
            if (!_json["CardBoxID"].IsNumber) { throw new SerializationException(); } CardBoxID = (int)_json["CardBoxID"]; 
            { var __json0 = _json["Weight"]; if(!__json0.IsArray) { throw new SerializationException(); } Weight = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0; if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  Weight.Add(__v0); }   }
            { var __json0 = _json["CountByQuality"]; if(!__json0.IsArray) { throw new SerializationException(); } CountByQuality = new System.Collections.Generic.List<int>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { int __v0; if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  CountByQuality.Add(__v0); }   }
            { var __json0 = _json["BgNameList"]; if(!__json0.IsArray) { throw new SerializationException(); } BgNameList = new System.Collections.Generic.List<string>(__json0.Count); foreach(JSONNode __e0 in __json0.Children) { string __v0; if (!__e0.IsString) { throw new SerializationException(); }  __v0 = (string)__e0;  BgNameList.Add(__v0); }   }
            json = _json;
        }

        /// <summary>
        /// Stores the given lists by reference without checks, so later changes to the caller's
        /// lists show through this object, and null lists are accepted.
        /// </summary>
        public GeneralCardWeight(int CardBoxID, System.Collections.Generic.List<int> Weight, System.Collections.Generic.List<int> CountByQuality, System.Collections.Generic.List<string> BgNameList ) 
        {
            this.CardBoxID = CardBoxID;
            this.Weight = Weight;
            this.CountByQuality = CountByQuality;
            this.BgNameList = BgNameList;
        }

        /// <summary>
        /// Static factory with the same validation and exceptions as the JSON constructor.
        /// </summary>
        public static GeneralCardWeight DeserializeGeneralCardWeight(JSONNode _json)
        {
            return new GeneralCardWeight(_json);
        }

        /// <summary>
        /// 对应卡池ID（GeneralCardBox）
        /// </summary>
        public int CardBoxID { get; private set; }
        /// <summary>
        /// 品质权重
        /// </summary>
        public System.Collections.Generic.List<int> Weight { get; private set; }
        /// <summary>
        /// 每个品质对应抽到的数量，之前固定写死的
        /// </summary>
        public System.Collections.Generic.List<int> CountByQuality { get; private set; }
        /// <summary>
        /// 背景名。检测列表中是否包含背景名，不是则取原本的资源Gun_Bg_3 
        /// </summary>
        public System.Collections.Generic.List<string> BgNameList { get; private set; }
        public override int GetTypeId() => __ID__;

        /// <summary>
        /// Empty because no field here is looked up in the tables.
        /// </summary>
        public  void Resolve(Dictionary<string, object> _tables)
        {
        }

        /// <summary>
        /// Empty; none of the fields, BgNameList included, are passed to the translator.
        /// </summary>
        public  void TranslateText(Func<string, string, string> translator)
        {
        }

        public override string ToString()
        {
            // Gives the form { CardBoxID:7,Weight:...,CountByQuality:...,BgNameList:...,}, with a
            // comma after every field including the last.
            return "{ "
            + "CardBoxID:" + CardBoxID + ","
            + "Weight:" + Bright.Common.StringUtil.CollectionToString(Weight) + ","
            + "CountByQuality:" + Bright.Common.StringUtil.CollectionToString(CountByQuality) + ","
            + "BgNameList:" + Bright.Common.StringUtil.CollectionToString(BgNameList) + ","
            + "}";
        }
    }
}
