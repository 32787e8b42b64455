/*
 * Contract for one playable effect instance. It has a read-only id, playing and released flags and
 * duration, and settable rotation, position and parent transform. It scales uniformly or per axis
 * and has Play, Stop and Release calls.
 */
using System;
using UnityEngine;

namespace HotUpdate
{
    public interface IEffect
    {
        int Id 
        { 
            get; 
        }
        bool Playing
        {
            get;
        }
        bool Released
        {
            get;
        }

        float Duration
        {
            get;
        }

        Quaternion Rotation
        {
            get;
            set;
        }
        Vector3 Position
        {
            get;
            set;
        }
        Transform Parent
        {
            get;
            set;
        }
        void SetScale(Vector3 value);

        void SetScale(float value);

        /// <summary>
        /// Only url and time are required; every other option defaults to off or null.
        /// </summary>
        bool Play(string url, float time, string linker = null, 
            bool addToEffectRoot = false,
            bool autoRelease = false,
            bool useUnscaledTime = false,
            Action playComplete = null);

        void Stop();

        void Release();
    }
}
