/*
 * Gives the reuse value one the name Stop.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 特效回收后缓存的个数（Effect.Reuse）
    /// </summary>
    public static class EffectReuseType
    {
        public const int Stop = 1;
    }
}
