// Stand-in for SimpleJSON (the JSON library that Luban's generated config code reads): the value nodes.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    public class JSONString : JSONNode
    {
        private string m_Data;

        public JSONString(string aData) { m_Data = aData ?? ""; }

        public override JSONNodeType Tag { get { return JSONNodeType.String; } }
        public override bool IsString { get { return true; } }
        public override string Value { get { return m_Data; } set { m_Data = value ?? ""; } }

        internal override void WriteTo(StringBuilder sb) { WriteString(sb, m_Data); }
    }

    public class JSONNumber : JSONNode
    {
        private double m_Data;

        public JSONNumber(double aData) { m_Data = aData; }
        public JSONNumber(string aData) { Value = aData; }

        public override JSONNodeType Tag { get { return JSONNodeType.Number; } }
        public override bool IsNumber { get { return true; } }

        public override string Value
        {
            get { return m_Data.ToString("R", CultureInfo.InvariantCulture); }
            set
            {
                double v;
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    m_Data = v;
            }
        }

        public override double AsDouble { get { return m_Data; } set { m_Data = value; } }
        public override long AsLong { get { return (long)m_Data; } set { m_Data = value; } }
        public override bool AsBool { get { return m_Data != 0; } set { m_Data = value ? 1 : 0; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append(Value); }
    }

    public class JSONBool : JSONNode
    {
        private bool m_Data;

        public JSONBool(bool aData) { m_Data = aData; }
        public JSONBool(string aData) { Value = aData; }

        public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }
        public override bool IsBoolean { get { return true; } }

        public override string Value
        {
            get { return m_Data ? "true" : "false"; }
            set
            {
                bool v;
                if (bool.TryParse(value, out v))
                    m_Data = v;
            }
        }

        public override bool AsBool { get { return m_Data; } set { m_Data = value; } }
        public override double AsDouble { get { return m_Data ? 1 : 0; } set { m_Data = value != 0; } }

        internal override void WriteTo(StringBuilder sb) { sb.Append(m_Data ? "true" : "false"); }
    }

    public class JSONNull : JSONNode
    {
        private static readonly JSONNull s_Instance = new JSONNull();

        public static JSONNull CreateOrGet() { return s_Instance; }

        public override JSONNodeType Tag { get { return JSONNodeType.NullValue; } }
        public override bool IsNull { get { return true; } }
        public override string Value { get { return "null"; } set { } }
        public override bool AsBool { get { return false; } set { } }

        internal override void WriteTo(StringBuilder sb) { sb.Append("null"); }
    }
}
