// Stand-in for DOTween: Sequence, a tween that runs its tweens, intervals and callbacks on one timeline.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
            public float Length => tween == null ? 0f : tween.FullDuration;
            public float End => start + Length;
        }

        readonly List<Item> items = new List<Item>();
        internal float lastTweenInsertTime;
        float lastPos = -1f;
        int lastLoop = -1;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal IEnumerable<Tween> NestedTweens
        {
            get { foreach (var i in items) if (i.tween != null) yield return i.tween; }
        }

        internal void InsertTween(float at, Tween t)
        {
            // A null, killed or already sequenced tween is skipped here without any message,
            // whereas DOTween logs an error for each of these cases.
            if (t == null || t.IsSequenced || !t.active) return;
            t.sequenceParent = this;
            if (t.loops < 0) t.loops = 1;
            at += t.delay;
            t.delay = 0f;
            t.elapsedDelay = 0f;
            if (at < 0f) at = 0f;
            // Here only a speed-based tween that has not started loses that setting; DOTween turns
            // SpeedBased off for every tween put into a sequence.
            if (!t.startupDone && t.isSpeedBased) t.isSpeedBased = false;
            items.Add(new Item { start = at, tween = t });
            lastTweenInsertTime = at;
            float end = at + t.FullDuration;
            if (end > duration) duration = end;
        }

        internal void InsertCallback(float at, TweenCallback callback)
        {
            if (at < 0f) at = 0f;
            items.Add(new Item { start = at, callback = callback });
            if (at > duration) duration = at;
        }

        internal override bool Startup()
        {
            lastPos = -1f;
            lastLoop = -1;
            return true;
        }

        internal override void ApplyAt(float loopPosition, int loopIndex, bool fireCallbacks)
        {
            if (lastLoop < 0) { lastLoop = loopIndex; lastPos = -1f; }
            if (loopIndex - lastLoop > 3) lastLoop = loopIndex - 3;
            while (lastLoop < loopIndex)
            {
                // Finish the loop in its own direction, then begin the next.
                bool mirroredLoop = loopType == LoopType.Yoyo && lastLoop % 2 == 1;
                MoveTo(mirroredLoop ? 0f : duration, fireCallbacks);
                lastLoop++;
                if (loopType != LoopType.Yoyo) RewindChildren();
            }
            if (easeType != Ease.Linear && duration > 0f) loopPosition = duration * Ease01(loopPosition, duration);
            MoveTo(loopPosition, fireCallbacks);
        }

        internal override void ApplyRewind()
        {
            RewindChildren();
            lastLoop = -1;
        }

        void RewindChildren()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var t = items[i].tween;
                if (t != null && t.startupDone) t.RewindTo0(true);
            }
            lastPos = -1f;
        }

        void MoveTo(float pos, bool fireCallbacks)
        {
            if (pos >= lastPos)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    var it = items[i];
                    if (it.start > pos) continue;
                    if (it.callback != null)
                    {
                        if (lastPos < it.start && fireCallbacks) it.callback();
                    }
                    else if (it.End > lastPos || lastPos < 0f)
                    {
                        float local = pos - it.start;
                        if (local > it.Length) local = it.Length;
                        it.tween.GotoFull(local, fireCallbacks);
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    var it = items[i];
                    if (it.start > lastPos) continue;
                    if (it.callback != null)
                    {
                        if (pos < it.start && fireCallbacks) it.callback();
                    }
                    else if (pos < it.End && it.tween.startupDone)
                    {
                        float local = pos - it.start;
                        if (local < 0f) local = 0f;
                        it.tween.GotoFull(local, fireCallbacks);
                    }
                }
            }
            lastPos = pos;
        }
    }
}
