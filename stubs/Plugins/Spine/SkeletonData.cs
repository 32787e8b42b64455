// Stand-in for Spine (spine-csharp runtime): the skeleton's data and its instance: Skeleton, SkeletonData, Skin, Animation, ExposedList.
// The data behind a placeholder SkeletonDataAsset holds no animations and only the "default" skin; a skin set by a name it
// lacks becomes a new empty skin of that name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        private readonly ExposedList<Skin> skins = new ExposedList<Skin>();

        internal SkeletonData()
        {
            DefaultSkin = new Skin("default");
            skins.Add(DefaultSkin);
        }

        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        internal Skin DefaultSkin { get; }

        internal Animation FindAnimation(string animationName)
        {
            foreach (var animation in Animations)
                if (animation.Name == animationName)
                    return animation;
            return null;
        }

        internal Skin FindSkin(string skinName)
        {
            foreach (var skin in skins)
                if (skin.Name == skinName)
                    return skin;
            return null;
        }
    }

    public class Skeleton
    {
        private readonly SkeletonData data;

        internal Skeleton(SkeletonData data)
        {
            this.data = data;
            Skin = data.DefaultSkin;
        }

        public Skin Skin { get; private set; }

        /// <summary>Sets the skin by name (null for none).</summary>
        public void SetSkin(string skinName)
        {
            Skin = skinName == null ? null : data.FindSkin(skinName) ?? new Skin(skinName);
        }
    }

    public class Skin
    {
        internal Skin(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }
    }

    public class Animation
    {
        internal Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        /// <summary>The length of the animation in seconds.</summary>
        public float Duration { get; }
    }

    /// <summary>A list whose backing array is open to the reader (here exactly as long as the list).</summary>
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = Array.Empty<T>();

        internal void Add(T item)
        {
            Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
