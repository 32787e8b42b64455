// Stand-in for Bright.Common (Luban's runtime): the collection printer that the generated beans' ToString uses.
using System.Collections;
using System.Text;

namespace Bright.Common
{
    public static class StringUtil
    {
        /// <summary>"[a,b,c]"; nested collections print the same way, null prints "null".</summary>
        public static string CollectionToString(IEnumerable collection)
        {
            var sb = new StringBuilder();
            Append(sb, collection);
            return sb.ToString();
        }

        private static void Append(StringBuilder sb, object value)
        {
            if (value == null)
            {
                sb.Append("null");
                return;
            }
            if (value is string || !(value is IEnumerable))
            {
                sb.Append(value);
                return;
            }
            sb.Append('[');
            bool first = true;
            foreach (object e in (IEnumerable)value)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                Append(sb, e);
            }
            sb.Append(']');
        }
    }
}
