/*
 * Holds a target point with a reach range, the callback to run on reaching it and an optional
 * effect.
 */
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ReachPointObject
    {
        public Vector3 position;
        public float range;
        public Effect effect;
        public Action cb;

        public ReachPointObject(Vector3 position, float range, Action cb, Effect effect = null)
        {
            this.position = position;
            this.range = range;
            this.cb = cb;
            this.effect = effect;
        }
    }
}
