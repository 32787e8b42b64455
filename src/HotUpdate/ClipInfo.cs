/*
 * Immutable description of one animation clip, holding its length, whether it loops, and its name,
 * all set only through the constructor.
 */
namespace HotUpdate
{
    /// <summary>
    /// 动画片段信息：时长、是否循环、名字
    /// </summary>
    public class ClipInfo
    {
        public float Length { get; private set; }

        public bool IsLooping { get; private set; }

        public string Name { get; private set; }

        public ClipInfo(float length, bool isLooping, string name)
        {
            Length = length;
            IsLooping = isLooping;
            Name = name;
        }
    }
}
