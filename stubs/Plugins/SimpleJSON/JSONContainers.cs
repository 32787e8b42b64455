// Stand-in for SimpleJSON (the JSON library that Luban's generated config code reads): arrays, objects and the node an absent key gives.
using System;
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
        public override bool IsArray { get { return true; } }
        public override int Count { get { return m_List.Count; } }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set
            {
                if (value == null)
                    value = JSONNull.CreateOrGet();
                if (aIndex < 0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { Add(value); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem == null ? JSONNull.CreateOrGet() : aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode removed = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return removed;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (JSONNode n in m_List)
                    yield return n;
            }
        }

        protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs
        {
            get
            {
                foreach (JSONNode n in m_List)
                    yield return new KeyValuePair<string, JSONNode>(null, n);
            }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                m_List[i].WriteTo(sb);
            }
            sb.Append(']');
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        private readonly List<string> m_Order = new List<string>();

        public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
        public override bool IsObject { get { return true; } }
        public override int Count { get { return m_Dict.Count; } }

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                if (aKey != null && m_Dict.TryGetValue(aKey, out n))
                    return n;
                return new JSONLazyCreator(this, aKey);
            }
            set { Add(aKey, value); }
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_Order.Count)
                    return null;
                return m_Dict[m_Order[aIndex]];
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_Order.Count)
                    return;
                m_Dict[m_Order[aIndex]] = value ?? JSONNull.CreateOrGet();
            }
        }

        /// <summary>Sets the key, keeping its place if present; a null key makes up a unique one.</summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            if (aItem == null)
                aItem = JSONNull.CreateOrGet();
            if (aKey == null)
                aKey = Guid.NewGuid().ToString();
            if (!m_Dict.ContainsKey(aKey))
                m_Order.Add(aKey);
            m_Dict[aKey] = aItem;
        }

        public override JSONNode Remove(string aKey)
        {
            JSONNode n;
            if (aKey == null || !m_Dict.TryGetValue(aKey, out n))
                return null;
            m_Dict.Remove(aKey);
            m_Order.Remove(aKey);
            return n;
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_Order.Count)
                return null;
            return Remove(m_Order[aIndex]);
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            foreach (string key in m_Order)
            {
                if (ReferenceEquals(m_Dict[key], aNode))
                {
                    Remove(key);
                    return aNode;
                }
            }
            return null;
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (string key in m_Order.ToArray())
                    yield return m_Dict[key];
            }
        }

        protected override IEnumerable<KeyValuePair<string, JSONNode>> Pairs
        {
            get
            {
                foreach (string key in m_Order.ToArray())
                    yield return new KeyValuePair<string, JSONNode>(key, m_Dict[key]);
            }
        }

        internal override void WriteTo(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < m_Order.Count; i++)
            {
                if (i > 0)
                    sb.Append(',');
                WriteString(sb, m_Order[i]);
                sb.Append(':');
                m_Dict[m_Order[i]].WriteTo(sb);
            }
            sb.Append('}');
        }
    }

    /// <summary>
    /// What an absent key or index gives: it equals null and reads as empty, and writing into it
    /// (an indexer or Add) creates the container under its parent.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private readonly string m_Key;

        public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; m_Key = null; }
        public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

        /// <summary>
        /// Unlike SimpleJSON's lazy creator, this one doesn't override the As* accessors, so
        /// reading them adds nothing to the parent. Reading AsInt gives 0, and AsArray or AsObject
        /// give null rather than a new container placed under the parent. Setting AsInt or any
        /// other As* value is dropped here: the base setters write through Value, and Value's
        /// setter does nothing on this node, whereas SimpleJSON creates the number or bool under
        /// the parent.
        /// </summary>
        public override JSONNodeType Tag { get { return JSONNodeType.None; } }

        private T Set<T>(T aVal) where T : JSONNode
        {
            if (m_Key == null)
                m_Node.Add(aVal);
            else
                m_Node.Add(m_Key, aVal);
            m_Node = null;
            return aVal;
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set { Set(new JSONArray()).Add(value); }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set { Set(new JSONObject()).Add(aKey, value); }
        }

        public override void Add(JSONNode aItem) { Set(new JSONArray()).Add(aItem); }
        public override void Add(string aKey, JSONNode aItem) { Set(new JSONObject()).Add(aKey, aItem); }

        internal override void WriteTo(StringBuilder sb) { sb.Append("null"); }
    }
}
