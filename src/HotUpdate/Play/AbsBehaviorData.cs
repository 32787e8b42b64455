/*
 * Abstract base type whose only member is an internal Recovered flag.
 */
using AOT;

namespace HotUpdate.Play
{
    public abstract class AbsBehaviorData
    {
        /// <summary>
        /// 是否已被释放
        /// </summary>
        internal bool Recovered { get; set; }
    }
}
