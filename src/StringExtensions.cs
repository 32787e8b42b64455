/*
 * String helpers for parsing delimited config text into int, long, float, byte and string arrays,
 * lists, matrices and dictionaries, plus text measurement and vertical layout where CJK characters
 * count double, regex-based emoji and symbol filtering, and small path and character checks.
 * Parsing runs through ToSplit, which drops empty entries, then ToType, which classes each entry
 * as Int, Float or String, then ToInt, ToLong or ToFloat, which return 0 instead of throwing. The
 * static constructor builds the patterns used by IsRegex, FilterEmoji and IsNameFliter.
 * GetVertical, ToInt and ToLong reuse one static StringBuilder, clearing it on entry.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using AOT;
public static class StringExtensions
{
    static StringExtensions()
    {
        match = "^[\u4E00-\u9FA5A-Za-z0-9 ~!@#$%^&*()_\\-+=<>?:{ } |,.\\/; '\\\\[\\]·~！@#¥%⋯⋯&*（）——\\-+={}|《》？：“”【】、；‘'，。、\u0022]+$";
        // Each pattern is applied on its own by IsRegex and FilterEmoji, in list order; the first
        // three are the Unicode categories for surrogates, private-use and unassigned code points.
        List<string> pattens = new List<string>();
        pattens.Add("\\p{Cs}");
        pattens.Add("\\p{Co}");
        pattens.Add("\\p{Cn}");
        pattens.Add("[\uFE0F]");
        pattens.Add("[\uFFFD]");
        pattens.Add("[\u1F60-\u1F64]");
        pattens.Add("[\u2702-\u27B0]");
        pattens.Add("[\u1F68-\u1F6C]");
        pattens.Add("[\u1F30-\u1F70]");
        pattens.Add("[\u2600-\u26ff]");
        pattens.Add("[\uD83C-\uDBFF\uDC00-\uDFFF]");
        pattens.Add("[\uD83C] [\uDDE6-\uDDFF] [\uD83C] [\uDDE6-\uDDFF]");
        // BMP symbols from ‼ up to the CJK blocks, and the four emoji inside those blocks (〰 〽 ㊗ ㊙),
        // so CJK punctuation, kana and the other CJK text there are kept.
        pattens.Add("[\u203C-\u2E7F\u3030\u303D\u3297\u3299]");
        pattens.Add("[\u24C2]");
        pattens.Add("[\u00A9\u00AE]");
        pattens.Add("[\uD83C] [\uDC04-\uDFFF]");
        pattens.Add("[\uD83D] [\uDC00-\uDE4F]");
        pattens.Add("[\uD83D] [\uDE80-\uDEC5]");
        patten = pattens;
        // One character class of ASCII and full-width punctuation for IsNameFliter; a name
        // containing any single one of them is flagged.
        nameMatch = @"[`~!@#$^&*()=|{}':;',\[\].<>/?~！@#￥……&*()——|{}【】‘；：”“'。，、？%+_]";
    }
    /// <summary>
    /// Shared buffer for GetVertical, ToInt and ToLong; each clears it before use, so one call must
    /// not run while another is still filling it.
    /// </summary>
    private static StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Default separators of the parse helpers: ';' within a list, '|' between rows or pairs, '/'
    /// between matrices in ToStringSpaceList.
    /// </summary>
    public const char SPLLIT1 = ';';
    public const char SPLLIT2 = '|';
    public const char SPLLIT3 = '/';
    
    /// <summary>
    /// Result of ToType, used to decide which entries the list and array parsers accept.
    /// </summary>
    private enum bType
    {
        Int,
        Float,
        String,
    }
    
    public static string ReplaceSpace(this string value)
    {
        // Each ordinary space becomes U+00A0, a no-break space, so text layout will not wrap the
        // line at it.
        if (value.Contains(" "))
        {
            value = value.Replace(" ", NON_BREAKING_SPACE);
        }
        return value;
    }
    
    public static int GetLength(this string value)
    {
        if (value.Length == 0)
        {
            return 0;
        }
        int length = 0;
        var chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Characters in U+4E00..U+9FA5 count 2 and all others 1, so "ab中" has length 4.
            if (chars[i] >= 0x4e00 && chars[i] <= 0x9fa5) // 是汉字
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }
        return length;
    }
    
    public static string SubstringMix(this string value, int startIndex, int length = 0)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        int count = 0;//实际位置
        int index = -1;//截取索引
        int i = 0, al = value.Length;
        for (; i < al; i++)
        {
            if (index == -1 && count >= startIndex)
            {
                index = i;
                // A length of zero or less returns everything from the start position.
                if (length <= 0)
                {
                    return value.Substring(index);
                }
            }
            // length is a budget in GetLength-style units, with U+4E00..U+9FFF costing 2; the
            // character that uses it up is still included: "ab中cd" from 0 with length 3 takes a,
            // b, then 中 drives the budget to -1, the loop breaks at i 2 and "ab中" is returned.
            length--;
            if (value[i] >= 0x4E00 && value[i] <= 0x9fff)
            {
                length--;
            }
            if (length <= 0)
            {
                break;
            }
        }
        // Running off the end without spending the budget returns the rest of the string.
        if (i == al)
        {
            return value.Substring(index);
        }
        else
        {
            return value.Substring(index, (i + 1) - index);
        }
    }
    

    public const string NON_BREAKING_SPACE = "\u00A0";
    public static string GetVertical(this string value)
    {
        // Lays text out one unit per line: each CJK ideograph or Hangul character gets its own
        // line, any other run of characters stays together on one line, and spaces end a run
        // without being kept, so "ab 中c" becomes "ab\n中\nc".
        sb.Length = 0;
        int index = -1;
        for (int i = 0, len = value.Length; i < len; i++)
        {
            if (value[i] == ' ')
            {
                if (index != -1)
                {
                    sb.Append(value.Substring(index, i - index));
                    sb.Append("\n");
                    index = -1;
                }
            }
            else if (0x4E00 <= value[i] && value[i] <= 0x9FFF)
            {
                if (index != -1)
                {
                    sb.Append(value.Substring(index, i - index));
                    sb.Append("\n");
                    index = -1;
                }
                sb.Append(value[i]);
                sb.Append("\n");
            }
            else if (0xAC00 <= value[i] && value[i] <= 0xD7A3 || 0x1100 <= value[i] && value[i] <= 0x115F)
            {
                if (index != -1)
                {
                    sb.Append(value.Substring(index, i - index));
                    sb.Append("\n");
                    index = -1;
                }
                sb.Append(value[i]);
                sb.Append("\n");
            }
            else
            {
                if (index == -1)
                {
                    index = i;
                }
            }
        }
        // The last run gets no trailing newline.
        if (index != -1)
        {
            sb.Append(value.Substring(index));
        }

        return sb.ToString();
    }
    
    public static string[] ToSplit(this string s, char gap = ';')
    {
        // Empty entries are dropped; if none remain the whole input is returned as the only entry,
        // so "" gives {""} and ";;" gives {";;"}, never an empty array.
        string[] arr = s.Split(new char[] { gap }, StringSplitOptions.RemoveEmptyEntries);
        if (arr == null || arr.Length == 0)
        {
            arr = new string[] { s };
        }
        return arr;
    }
    
    public static int[] ToIntArr(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        int[] arr = new int[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            // Entries ToType does not class as Int, such as "1.5" or "x", keep a 0 slot, so the
            // array length equals the entry count.
            if (ss[i].ToType() == bType.Int)
            {
                arr[i] = ss[i].ToInt();
            }
        }
        return arr;
    }
    
    public static long[] ToLongArr(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        long[] arr = new long[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            // No type check here: ToLong extracts digits, so "a12" gives 12.
            arr[i] = ss[i].ToLong();
        }
        return arr;
    }
    
    public static float[] ToFloatArr(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        float[] arr = new float[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            float ii;
            // '.' is the decimal separator whatever the current culture, and entries that fail
            // stay 0.
            if (float.TryParse(ss[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out ii))
            {
                arr[i] = ii;
            };
        }
        return arr;
    }
    
    public static List<byte> ToByteList(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        byte ii = 0;
        List<byte> lst = new List<byte>();
        for (int i = 0; i < ss.Length; i++)
        {
            try
            {
                // An entry byte.Parse rejects, such as "300", is logged and the list receives ii
                // as it stood, the last parsed byte or 0, so the list length equals the entry
                // count.
                ii = byte.Parse(ss[i]);
            }
            catch (Exception e)
            {
                LogUtil.LogError(ss[i] + " \n " + e);
            }
            lst.Add(ii);
        }
        return lst;
    }
    
    public static Dictionary<int, int> ToDictIntInt(this string s, char split1 = '|', char split2 = ';')
    {
        Dictionary<int, int> dict = new Dictionary<int, int>();
        foreach (var a in s.ToSplit(split1))
        {
            // Each pair needs at least two Int entries, or indexing the list throws; a repeated
            // key makes Dictionary.Add throw as well.
            var lst = a.ToIntList(split2);
            dict.Add(lst[0], lst[1]);
        }
        return dict;
    }
    
    public static List<string> ToStringList(this string s, char gap = ';')
    {
        return new List<string>(s.ToSplit(gap));
    }
    
    public static List<List<string>> ToStringMatrixList(this string s, char row = '|', char pos = ';')
    {
        List<List<string>> matrix = new List<List<string>>();
        string[] rowStringArr = s.ToSplit(row);
        for (int i = 0; i < rowStringArr.Length; i++)
        {
            // "a;b|c" gives [[a, b], [c]].
            matrix.Add(rowStringArr[i].ToStringList(pos));
        }
        return matrix;
    }

    public static List<List<List<string>>> ToStringSpaceList(this string s, char axis1='/',char axis2 = '|', char axis3 = ';') {
        List<List<List<string>>> space = new List<List<List<string>>>();
        string[] axix1StringArr = s.ToSplit(axis1);
        for (int i=0;i< axix1StringArr.Length;i++) {
            // Splits on axis1 first, then each part as a matrix: "a|b/c" gives [[[a], [b]],
            // [[c]]].
            space.Add(axix1StringArr[i].ToStringMatrixList(axis2, axis3));
        }
        return space;
    }

    public static List<int> ToIntList(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        int ii;
        List<int> lst = new List<int>();
        for (int i = 0; i < ss.Length; i++)
        {
            try
            {
                // Unlike ToIntArr, non-Int entries are left out, so "1;x;3" yields [1, 3] where
                // ToIntArr yields [1, 0, 3].
                if (ss[i].ToType() == bType.Int)
                {
                    ii = ss[i].ToInt();
                    lst.Add(ii);
                }
            }
            catch (Exception e)
            {
                LogUtil.LogError(e);
            }
        }
        return lst;
    }
    public static List<float> ToFloatList(this string s, char gap = ';')
    {
        string[] ss = s.ToSplit(gap);
        float ii;
        List<float> lst = new List<float>();
        for (int i = 0; i < ss.Length; i++)
        {
            try
            {
                if (ss[i].ToType() == bType.Float)
                {
                    ii = ss[i].ToFloat();
                    lst.Add(ii);
                }
                else if (ss[i].ToType() == bType.Int)
                {
                    ii = ss[i].ToFloat();
                    lst.Add(ii);
                }
            }
            catch (Exception e)
            {
                LogUtil.LogError(e);
            }
        }
        return lst;
    }
    
    public static string ReplaceDoubleBackslash(this string source)
    {
        // Turns every backslash into a forward slash.
        return source.Replace(@"\", @"/");
    }
    
    public static string EnsureDirEnd(this string path)
    {
        if (!path.EndsWith("/"))
        {
            path = path + "/";
        }
        return path;
    }
    
    public static bool Containcapital(this string source)
    {
        // Only ASCII A to Z count; other capitals do not.
        return Regex.IsMatch(source, "[A-Z]");
    }
    
    /// <summary>
    /// 检查是否包含中文
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool IsChinese(this string value)
    {
        for (var i = 0; i < value.Length; i++)
        {
            // This range, U+4E00..U+9FFF, is wider than the U+9FA5 limit GetLength uses.
            if (0x4E00 <= value[i] && value[i] <= 0x9FFF)
            {
                return true;
            }
        }
        return false;
    }
    
    public static bool IsKorean(this string value)
    {
        for (var i = 0; i < value.Length; i++)
        {
            // Hangul syllables plus three jamo ranges: leading consonants, vowels and trailing
            // consonants.
            if (value[i] >= 0xAC00 && value[i] <= 0xD7A3 || (value[i] >= 0x1100 && value[i] <= 0x1112 ||
                 value[i] >= 0x1161 && value[i] <= 0x1175 || value[i] >= 0x11A8 && value[i] <= 0x11C2))
            {
                return true;
            }
        }
        return false;
    }

    //特殊字符过滤[昵称等]
    private static readonly string match;
    private static readonly List<string> patten;
    public static bool IsNameFliter(string input)
    {
        //特定的特殊字符
        if (Regex.IsMatch(input, nameMatch))
        {
            return true;
        }

        return false;
    }
    
    public static string IsRegex(this string InputContent)
    {
        for (int i = 0; i < patten.Count; i++)
        {
            // Removes every match of each pattern in turn and returns what remains.
            InputContent = Regex.Replace(InputContent, patten[i], "");
        }

        return InputContent;
    }
    private static readonly string nameMatch;

    public static bool FilterEmoji(string InputContent)
    {
        if (patten.Count > 0)
        {
            for (int i = 0; i < patten.Count; i++)
            {
                // True as soon as any pattern matches; with no patterns the answer is false.
                if (Regex.IsMatch(InputContent, patten[i]))
                {
                    return true;
                }
            }
            return false;
        }

        return false;
    }
    
    public static string StringToUnicode(string s)
    {
        char[] charbuffers = s.ToCharArray();
        byte[] buffer;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++)
        {
            buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            sb.Append(string.Format("\\u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }
        return sb.ToString();
    }
    // 是否数字开头
    public static bool IsStartWithDigit(this string source)
    {
        // Requires a non-empty string, since it reads index 0.
        return Char.IsDigit(source[0]);
    }
    
    public static int ToInt(this string s)
    {
        if (string.IsNullOrEmpty(s)) return 0;

        int ii = 0;
        try
        {
            if (s.Length > 0)
            {
                // A leading digit or '-' sends the whole string to int.Parse; "12a" then throws,
                // is logged and gives 0.
                if ((s[0] >= '0' && s[0] <= '9') || (s[0] == '-'))
                {
                    ii = int.Parse(s);
                    return ii;
                }
            }
            // Otherwise every digit and '-' anywhere is collected and parsed: "Lv12" and "a1b2"
            // give 12.
            sb.Length = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if ((s[i] >= '0' && s[i] <= '9') || (s[i] == '-'))
                {
                    sb.Append(s[i]);
                }
            }
            // A string with no digits gives 0.
            if (sb.Length <= 0)
            {
                ii = 0;
            }
            else
            {
                ii = int.Parse(sb.ToString());
            }
        }
        catch (Exception e)
        {
            LogUtil.LogError("转换 int 数值出错:" + s + "=>" + e.Message);
        }
        return ii;
    }
    
    public static long ToLong(this string s)
    {
        // Same steps as ToInt but for long, and failures return 0 without logging.
        if (string.IsNullOrEmpty(s)) return 0;

        long ii = 0;
        try
        {
            if (s.Length > 0)
            {
                if ((s[0] >= '0' && s[0] <= '9') || (s[0] == '-'))
                {
                    ii = long.Parse(s);
                    return ii;
                }
            }
            sb.Length = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if ((s[i] >= '0' && s[i] <= '9') || (s[i] == '-'))
                {
                    sb.Append(s[i]);
                }
            }
            if (sb.Length <= 0)
            {
                ii = 0;
            }
            else
            {
                ii = long.Parse(sb.ToString());
            }
        }
        catch (Exception e)
        {
        }
        return ii;
    }
    
    public static float ToFloat(this string s)
    {
        // On any parse failure, including null, the result is 0, and '.' is the decimal
        // separator whatever the current culture.
        float ii = 0;
        try
        {
            ii = float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (Exception e)
        {
        }
        return ii;
    }

    public static Dictionary<int, string> ToIntStringDictionary(this string str, char split1 = '|', char split2 = ';')
    {
        Dictionary<int, string> dict = new Dictionary<int, string>();

        var tempStrList1 = str.ToSplit(split1);
        foreach (var it1 in tempStrList1)
        {
            string[] tempStr2 = it1.ToSplit(split2);
            // Entries with fewer than two parts are skipped, extra parts are ignored, and for a
            // repeated key the first value wins.
            if (tempStr2.Length >= 2)
            {
                int key = tempStr2[0].ToInt();
                if (!dict.ContainsKey(key))
                {
                    dict.Add(key, tempStr2[1]);
                }
            }
        }

        return dict;
    }
    
    public static T AsEnum<T>(this string str)
    {
        // Enum.Parse here is case-sensitive and throws on an unknown name rather than returning a
        // default.
        return (T)Enum.Parse(typeof(T), str);
    }
    
    private static bType ToType(this string s)
    {
        // num counts decimal points; '-' is accepted at any position and any number of times, so
        // "1-2" is classed Int.
        int num = 0;
        bool bb = true;
        // An empty string is classed String.
        if (s.Length <= 0)
        {
            bb = false;
        }
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] < '0' || s[i] > '9')
            {
                if (s[i] == '-')
                {
                    continue;
                }
                // A second '.' or any other character ends the scan as String: "3.0" is Float,
                // "1.2.3" and "1e5" are String.
                if ('.' == s[i] && num == 0)
                {
                    num++;
                }
                else
                {
                    bb = false;
                    break;
                }
            }
        }
        if (num == 1 && bb)
        {
            return bType.Float;
        }
        else if (num == 0 && bb)
        {
            return bType.Int;
        }
        return bType.String;
    }
}
