/*
 * Parses and writes simple "key=value" text, one entry per line, with "//" comments. Each entry is
 * a mutable Value that starts as a raw string. GetInt and GetFloat convert it on first read and
 * keep the converted type. The setters overwrite the value and its type, and Serializer writes
 * each entry according to its current type.
 */
using AOT;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace HotUpdate
{
    public class KVDB
    {
        /// <summary>
        /// Values are objects changed in place, so conversions and setters act on the stored entry.
        /// </summary>
        private readonly Dictionary<string, Value> data = new Dictionary<string, Value>();

        public void Deserializer(string str)
        {
            // Lines ending in '\r' keep it until the Trim calls below remove it.
            string[] datalist = str.Split('\n');
            foreach (var d in datalist)
            {
                // A comment line must start with "//" in its first column; lines starting with
                // '\r' are blank CRLF lines.
                if (d.StartsWith("//") || d.StartsWith("\r") || d == "")
                {
                    continue;
                }

                int indexOfEqual = d.IndexOf('=');
                // Rejects lines with no '=' (-1), with an empty key ('=' at 0) or ending in '=';
                // "a=" is rejected, while "a= " is accepted and gives an empty value.
                if (indexOfEqual < 1 || d.Length <= indexOfEqual + 1)
                {
                    LogUtil.LogError("KVDB反序列化字符串出现异常，跳过并继续执行之后的内容\n异常内容：" + d);
                    continue;
                }

                string key = d.Substring(0, indexOfEqual);
                int vStartIndex = indexOfEqual + 1;
                string value;
                // A "//" after the '=' cuts the value there.
                int commentIndex = d.IndexOf("//", vStartIndex);
                if (commentIndex >= 0)
                {
                    int length = commentIndex - vStartIndex;
                    value = d.Substring(vStartIndex, length);
                }
                else
                {
                    value = d.Substring(vStartIndex, d.Length - vStartIndex);
                }

                // A repeated key throws from Add, including keys already loaded by an earlier
                // Deserializer call.
                data.Add(key.Trim(), new Value(value.Trim()));
            }
        }

        public string Serializer()
        {
            StringBuilder sb = new StringBuilder(data.Values.Count * 3);

            foreach (var value in data)
            {
                sb.Append(value.Key);
                sb.Append("=");
                Value vv = value.Value;
                switch (vv.t)
                {
                    case VT.str:
                        // String entries write strRaw, so a value that was read with GetInt but
                        // never set is written back as its original text.
                        sb.Append(vv.strRaw);
                        break;
                    case VT.intv:
                        sb.Append(vv.intv.ToString());
                        break;
                    case VT.fv:
                        sb.Append(vv.fv.ToString());
                        break;
                    default:
                        throw new System.NotImplementedException();
                }
                sb.Append('\n');
            }
            
            return sb.ToString();
        }

        public bool IsContain(string key)
        {
            return data.ContainsKey(key);
        }
        
        public string GetStr(string key)
        {
            if (data.TryGetValue(key, out var vv))
            {
                // Returns the raw text even after a numeric conversion, but null for entries
                // created by SetInt or SetFloat.
                return vv.strRaw;
            }
            return null;
        }

        public Color GetColor(string key, Color def)
        {
            if (data.TryGetValue(key, out var vv))
            {
                // Accepts HTML-style colour strings such as "#RRGGBB" or colour names; anything
                // else, or a null strRaw, gives def.
                if (ColorUtility.TryParseHtmlString(vv.strRaw, out var color))
                {
                    return color;
                }
                return def;
            }
            return def;
        }

        public int GetInt(string key, int defv = -1)
        {
            if (data.TryGetValue(key, out var vv))
            {
                if (vv.t == VT.str)
                {
                    // Caches the parsed int in place. A value that is not a number throws
                    // FormatException here. Afterwards GetFloat on the same key converts the int.
                    vv.t = VT.intv;
                    vv.intv = System.Convert.ToInt32(vv.strRaw);
                }
                else if (vv.t == VT.fv)
                {
                    // Truncates toward zero: 2.7 becomes 2.
                    return (int)vv.fv;
                }
                return vv.intv;
            }
            return defv;
        }

        public bool GetBool(string key, bool defv = false)
        {
            if (data.TryGetValue(key, out var vv))
            {
                // Only the exact text "1" is true, so an entry created by SetInt(key, 1) has a
                // null strRaw and reads false.
                return vv.strRaw == "1";
            }
            return defv;
        }

        public float GetFloat(string key)
        {
            if (data.ContainsKey(key))
            {
                Value vv = data[key];
                if (vv.t == VT.str)
                {
                    // The same in-place caching as GetInt; a value that is not a number throws
                    // FormatException.
                    vv.t = VT.fv;
                    vv.fv = System.Convert.ToSingle(vv.strRaw);
                }
                else if (vv.t == VT.intv)
                {
                    return vv.intv;
                }
                return vv.fv;
            }
            // A missing key always gives -1; there is no parameter for another default.
            return -1;
        }

        /// <summary>
        /// Sets the string and resets the type to string, so it decides serialization.
        /// </summary>
        public void SetBool(string key, bool v)
        {
            string vv = v ? "1" : "0";
            if (data.TryGetValue(key, out var value))
            {
                value.t = VT.str;
                value.strRaw = vv;
            }
            else
            {
                value = new Value(vv);
                data.Add(key, value);
            }
        }

        public void SetStr(string key, string v)
        {
            if (data.TryGetValue(key, out var vv))
            {
                // Same as SetBool: the type of an already converted value is reset to string.
                vv.t = VT.str;
                vv.strRaw = v;
            }
            else
            {
                data.Add(key, new Value(v));
            }
        }

        public void SetInt(string key, int v)
        {
            if (data.TryGetValue(key, out var vv))
            {
                // The old strRaw stays but is ignored by Serializer while the type is intv.
                vv.t = VT.intv;
                vv.intv = v;
            }
            else
            {
                vv = new Value()
                {
                    t = VT.intv,
                    intv = v
                };
                data.Add(key, vv);
            }
        }

        public void SetFloat(string key, float v)
        {
            if (data.TryGetValue(key, out var vv))
            {
                vv.t = VT.fv;
                vv.fv = v;
                return;
            }
            
            vv = new Value()
            {
                t = VT.fv,
                fv = v
            };
            data.Add(key, vv);
        }

        enum VT
        {
            str, intv, fv
        }

        /// <summary>
        /// A class, so a Value from TryGetValue is the stored instance, and the in-place changes in
        /// the getters and setters stay.
        /// </summary>
        class Value
        {
            public VT t;
            public string strRaw;
            public int intv;
            public float fv;

            public Value()
            {
                
            }
            public Value(string s)
            {
                strRaw = s;
            }
        }
    }
}
