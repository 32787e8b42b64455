/*
 * Holds static state for a sound module: a bootstrap object, a chat audio source, default voice,
 * sound and music volumes, and a table of banks keyed by name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public static class AkSoundModule
    {
        private enum BankState
        {
            NONE,
            LOADING,
            SUCCESS,
            FAIL
        }
        /// <summary>
        /// Per-bank record of load state, id, native pointer and caller cookie.
        /// </summary>
        private class Bank
        {
            public BankState state;
            public uint id;
            public IntPtr intPtr;

            public object cookie;
        }
        static GameObject bootStrap = null;

        static AudioSource chatAS = null;

        static float mVoiceVolume = 0.2f;
        static float mSoundVolume = 0.3f;
        static float mMusicVolume = 0.3f;

        static Dictionary<string, Bank> banks = new Dictionary<string, Bank>();
    }
}
