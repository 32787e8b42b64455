namespace HotUpdate.Play
{
    /// <summary>
    /// Names of the unit animation clips.
    /// </summary>
    public static class AnimationConst
    {
        public const string Idle = "idle";
        public const string Hit = "hit";
    }
}
