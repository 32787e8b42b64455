namespace HotUpdate.Play
{
    /// <summary>
    /// How a repel shows, as RepelType numbers: a plain hit, knocked down, or blown up.
    /// </summary>
    public static class HitType
    {
        public const int HIT = RepelType.BEAT_BACK;
        public const int UP = RepelType.BLOW_UP;
        public const int REPEL = RepelType.BLOW_DOWNED;
    }
}
