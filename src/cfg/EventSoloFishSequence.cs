/*
 * Parses one row of the fish appearance sequence: an integer ID and an ordered list of fish IDs.
 * The JSON constructor throws SerializationException when ID is not a number, FishSequence is not
 * an array, or any element is not a number.
 */
namespace cfg
{
    /// <summary>
    /// 鱼出现序列
    /// </summary>
    public sealed class EventSoloFishSequence : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventSoloFishSequence(SimpleJSON.JSONNode _json) 
        {
            // An empty FishSequence array passes and gives an empty list; element order from the
            // JSON array is kept.
            if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
            { if(!_json["FishSequence"].IsArray) { throw new Bright.Serialization.SerializationException(); } FishSequence = new System.Collections.Generic.List<int>(_json["FishSequence"].Count); foreach(SimpleJSON.JSONNode __e in _json["FishSequence"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  FishSequence.Add(__v); }   }
            json = _json; 
        }

        /// <summary>
        /// Leaves json null, since only the JSON constructor sets it.
        /// </summary>
        public EventSoloFishSequence(int ID, System.Collections.Generic.List<int> FishSequence ) 
        {
            this.ID = ID;
            this.FishSequence = FishSequence;
        }

        public static EventSoloFishSequence DeserializeEventSoloFishSequence(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSoloFishSequence(_json);
        }

        /// <summary>
        /// 批次
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// 鱼ID序列
        /// </summary>
        public System.Collections.Generic.List<int> FishSequence { get; private set; }
        public const int __ID__ = -1745322158;
        public override int GetTypeId() => __ID__;

        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
        }

        public override string ToString()
        {
            // For ID 3 this yields "{ ID:3,FishSequence:" followed by the CollectionToString text
            // of the list and ",}".
            return "{ "
            + "ID:" + ID + ","
            + "FishSequence:" + Bright.Common.StringUtil.CollectionToString(FishSequence) + ","
            + "}";
        }
    }
}
