/*
 * Holds language codes as two-letter uppercase string constants. Ordinary string equality is
 * case-sensitive, so a code in lowercase will not match.
 */
namespace HotUpdate
{
    public static class Language
    {
        public const string CN = "CN";
        public const string TW = "TW";
        public const string EN = "EN";
        public const string JP = "JP";
        public const string KR = "KR";
        public const string VN = "VN";
    }
}
