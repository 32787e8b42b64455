namespace HotUpdate.Play
{
    /// <summary>
    /// Separators of the config strings.
    /// </summary>
    public static class Constant
    {
        public const char Symbol_Equal = '=';
        public const char Symbol_UnderScore = '_';
    }
}
