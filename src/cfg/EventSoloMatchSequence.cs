/*
 * Parses one matching difficulty sequence row: an ID plus two independent integer lists, Sequence1
 * and Sequence2. Both lists go through the same per-element number check, and nothing ties their
 * lengths together, so [1, 2, 3] and [4] load without error. Any type mismatch throws
 * SerializationException before json is set.
 */
namespace cfg
{
    /// <summary>
    /// 匹配难度序列配置
    /// </summary>
    public sealed class EventSoloMatchSequence : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventSoloMatchSequence(SimpleJSON.JSONNode _json) 
        {
            // ID is read first, so a bad ID throws before either list is touched; Sequence1 is
            // fully built before Sequence2 is checked.
            if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
            { if(!_json["Sequence1"].IsArray) { throw new Bright.Serialization.SerializationException(); } Sequence1 = new System.Collections.Generic.List<int>(_json["Sequence1"].Count); foreach(SimpleJSON.JSONNode __e in _json["Sequence1"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  Sequence1.Add(__v); }   }
            { if(!_json["Sequence2"].IsArray) { throw new Bright.Serialization.SerializationException(); } Sequence2 = new System.Collections.Generic.List<int>(_json["Sequence2"].Count); foreach(SimpleJSON.JSONNode __e in _json["Sequence2"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  Sequence2.Add(__v); }   }
            json = _json; 
        }

        /// <summary>
        /// Neither list is copied or checked here; null values are stored as given, and json stays
        /// null.
        /// </summary>
        public EventSoloMatchSequence(int ID, System.Collections.Generic.List<int> Sequence1, System.Collections.Generic.List<int> Sequence2 ) 
        {
            this.ID = ID;
            this.Sequence1 = Sequence1;
            this.Sequence2 = Sequence2;
        }

        public static EventSoloMatchSequence DeserializeEventSoloMatchSequence(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSoloMatchSequence(_json);
        }

        /// <summary>
        /// 难度序列id
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// 序列1
        /// </summary>
        public System.Collections.Generic.List<int> Sequence1 { get; private set; }
        /// <summary>
        /// 序列2
        /// </summary>
        public System.Collections.Generic.List<int> Sequence2 { get; private set; }
        public const int __ID__ = -644071763;
        public override int GetTypeId() => __ID__;

        /// <summary>
        /// Empty: both lists hold plain integers and nothing is looked up in _tables.
        /// </summary>
        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
        }

        public override string ToString()
        {
            // Lists appear in field order, Sequence1 before Sequence2, each rendered by
            // CollectionToString and followed by a comma.
            return "{ "
            + "ID:" + ID + ","
            + "Sequence1:" + Bright.Common.StringUtil.CollectionToString(Sequence1) + ","
            + "Sequence2:" + Bright.Common.StringUtil.CollectionToString(Sequence2) + ","
            + "}";
        }
    }
}
