/*
 * Parses one robot opponent row: an ID, a list of robot skin IDs, a trophy count, equipped rod IDs
 * and rod levels, a float rod bonus ratio, and a list of card level lists. Every field is
 * type-checked before conversion, and the first mismatch throws SerializationException, leaving no
 * instance. RodId and RodLevel are separate lists and nothing here checks that they have the same
 * length. Resolve and TranslateText do nothing because no field is a nested bean or localized
 * text.
 */
namespace cfg
{
    public sealed class EventSoloRobot : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventSoloRobot(SimpleJSON.JSONNode _json) 
        {
            // The RobotList block after ID accepts an empty array and keeps element order.
            if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
            { if(!_json["RobotList"].IsArray) { throw new Bright.Serialization.SerializationException(); } RobotList = new System.Collections.Generic.List<int>(_json["RobotList"].Count); foreach(SimpleJSON.JSONNode __e in _json["RobotList"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  RobotList.Add(__v); }   }
            if (!_json["Trophy"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Trophy = (int)_json["Trophy"];
            { if(!_json["RodId"].IsArray) { throw new Bright.Serialization.SerializationException(); } RodId = new System.Collections.Generic.List<int>(_json["RodId"].Count); foreach(SimpleJSON.JSONNode __e in _json["RodId"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  RodId.Add(__v); }   }
            { if(!_json["RodLevel"].IsArray) { throw new Bright.Serialization.SerializationException(); } RodLevel = new System.Collections.Generic.List<int>(_json["RodLevel"].Count); foreach(SimpleJSON.JSONNode __e in _json["RodLevel"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  RodLevel.Add(__v); }   }
            // RodBonus is read as float; any JSON number passes the check, including 0 or a
            // negative value.
            if (!_json["RodBonus"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RodBonus = (float)_json["RodBonus"];
            { if(!_json["CardLevel"].IsArray) { throw new Bright.Serialization.SerializationException(); } CardLevel = new System.Collections.Generic.List<System.Collections.Generic.List<int>>(_json["CardLevel"].Count); foreach(SimpleJSON.JSONNode __e in _json["CardLevel"].Children) { if(!__e.IsArray) { throw new Bright.Serialization.SerializationException(); }  System.Collections.Generic.List<int> __v;  __v = new System.Collections.Generic.List<int>(__e.Count); foreach(SimpleJSON.JSONNode __e2 in __e.Children) { if(!__e2.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v2;  __v2 = (int)__e2;  __v.Add(__v2); }   CardLevel.Add(__v); }   }
            // The CardLevel block just before builds a list of lists: [[1, 2], [3]] yields two
            // inner lists of sizes 2 and 1, a top-level number fails the outer IsArray check, and
            // an element such as [1, [2]] fails the inner IsNumber check.
            json = _json; 
        }

        /// <summary>
        /// Stores the three flat lists and the nested CardLevel list by reference; json stays null.
        /// </summary>
        public EventSoloRobot(int ID, System.Collections.Generic.List<int> RobotList, int Trophy, System.Collections.Generic.List<int> RodId, System.Collections.Generic.List<int> RodLevel, float RodBonus, System.Collections.Generic.List<System.Collections.Generic.List<int>> CardLevel ) 
        {
            this.ID = ID;
            this.RobotList = RobotList;
            this.Trophy = Trophy;
            this.RodId = RodId;
            this.RodLevel = RodLevel;
            this.RodBonus = RodBonus;
            this.CardLevel = CardLevel;
        }

        /// <summary>
        /// Thin wrapper so callers can deserialize through a static method; it adds no checks of
        /// its own.
        /// </summary>
        public static EventSoloRobot DeserializeEventSoloRobot(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSoloRobot(_json);
        }

        /// <summary>
        /// Robot row ID; it has no range or uniqueness check here.
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// 机器人皮肤ID（取头像、名字） 
        /// </summary>
        public System.Collections.Generic.List<int> RobotList { get; private set; }
        /// <summary>
        /// 奖杯数
        /// </summary>
        public int Trophy { get; private set; }
        /// <summary>
        /// 装备的渔具ID
        /// </summary>
        public System.Collections.Generic.List<int> RodId { get; private set; }
        /// <summary>
        /// 渔具等级
        /// </summary>
        public System.Collections.Generic.List<int> RodLevel { get; private set; }
        /// <summary>
        /// 额外获得的渔具效果收益比
        /// </summary>
        public float RodBonus { get; private set; }
        /// <summary>
        /// 印记等级
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.List<int>> CardLevel { get; private set; }
        public const int __ID__ = -1243381903;
        public override int GetTypeId() => __ID__;

        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
        }

        public override string ToString()
        {
            // CardLevel is passed whole to CollectionToString, so how the inner lists are rendered
            // depends on that helper.
            return "{ "
            + "ID:" + ID + ","
            + "RobotList:" + Bright.Common.StringUtil.CollectionToString(RobotList) + ","
            + "Trophy:" + Trophy + ","
            + "RodId:" + Bright.Common.StringUtil.CollectionToString(RodId) + ","
            + "RodLevel:" + Bright.Common.StringUtil.CollectionToString(RodLevel) + ","
            + "RodBonus:" + RodBonus + ","
            + "CardLevel:" + Bright.Common.StringUtil.CollectionToString(CardLevel) + ","
            + "}";
        }
    }
}
