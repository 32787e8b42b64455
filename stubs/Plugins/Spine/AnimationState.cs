// Stand-in for Spine (spine-csharp runtime): AnimationState and TrackEntry. An animation set on a track plays for its duration
// and then raises Complete (a looping one raises it at the end of each loop); a non-looping one then holds its end, as Spine does.
// Every SkeletonDataAsset here is a placeholder without animations, so an animation name the skeleton data lacks plays for
// AnimationState.DefaultDuration (1 second).
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        /// <summary>The duration, in seconds, of an animation the skeleton data lacks.</summary>
        internal const float DefaultDuration = 1f;

        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        /// <summary>Raised when a track's animation reaches its end (each loop for a looping one).</summary>
        public event TrackEntryDelegate Complete;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        /// <summary>Plays the named animation on the track from its start, replacing the one there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null)
                throw new ArgumentNullException(nameof(animationName));
            if (trackIndex < 0)
                throw new ArgumentOutOfRangeException(nameof(trackIndex));
            var animation = data.FindAnimation(animationName) ?? new Animation(animationName, DefaultDuration);
            var entry = new TrackEntry(trackIndex, animation, loop);
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>Advances every track by delta seconds, raising Complete for each end reached.</summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                var entry = tracks[i];
                if (entry == null)
                    continue;
                entry.trackTime += delta;
                int due = entry.DueCompletions(entry.Animation.Duration);
                while (tracks[i] == entry && entry.completions < due)
                {
                    entry.completions++;
                    Complete?.Invoke(entry);
                }
            }
        }
    }

    public class TrackEntry
    {
        internal readonly int trackIndex;
        internal readonly bool loop;
        internal float trackTime;
        internal int completions;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            this.trackIndex = trackIndex;
            Animation = animation;
            this.loop = loop;
        }

        public Animation Animation { get; }

        /// <summary>How many ends the track time has reached: one for a played-out animation, one per loop for a looping one
        /// (a looping animation without length ends once a frame).</summary>
        internal int DueCompletions(float duration)
        {
            if (duration <= 0f)
                return loop ? completions + 1 : 1;
            if (!loop)
                return trackTime >= duration ? 1 : 0;
            return (int)Math.Min(int.MaxValue, Math.Floor(trackTime / duration));
        }
    }
}
