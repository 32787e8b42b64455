/*
 * Wraps text in <c=colour> tags for rich text, one method per named colour; for example
 * GetRedColor("5") returns "<c=red>5</c>". A null string concatenates as empty, giving just the
 * tags.
 */
namespace HotUpdate.Play
{
    public static class TextMeshColorUtils
    {
        public static string GetYellowColor(string str)
        {
            return "<c=yellow>" + str + "</c>";
        }
        public static string GetOrangeColor(string str)
        {
            return "<c=orange>" + str + "</c>";
        }
        public static string GetRedColor(string str)
        {
            return "<c=red>" + str + "</c>";
        }
        public static string GetBlueColor(string str)
        {
            return "<c=blue>" + str + "</c>";
        }
        public static string GetGreenColor(string str)
        {
            return "<c=green>" + str + "</c>";
        }
        public static string GetWhiteColor(string str)
        {
            return "<c=white>" + str + "</c>";
        }
        public static string GetPinkColor(string str)
        {
            return "<c=pink>" + str + "</c>";
        }
        public static string GetPurpleColor(string str)
        {
            return "<c=purple>" + str + "</c>";
        }
    }
}
