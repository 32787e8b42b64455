/*
 * Replays the box-finish FX and a sound each time EventSandDigNewClamp is published while this
 * object is enabled.
 */
using System;
using asap.core;
using cfg;
using Game;
using UniRx;
using UnityEngine;
namespace Script.RuntimeScript.GameLogic
{
    public class PropBoxItem : MonoBehaviour
    {
        public GameObject fx_diggingbox_finish;

        private IDisposable disposable;
        private void OnEnable()
        {
            disposable = GContext.OnEvent<EventSandDigNewClamp>().Subscribe(OnPassClamp);
        }

        void OnPassClamp(EventSandDigNewClamp obj)
        {
            // Switching the FX off first means it is re-enabled even if it was still active.
            fx_diggingbox_finish?.SetActive(false);
            fx_diggingbox_finish?.SetActive(true);
            GContext.Publish(new EventUISound("audio_ui_sanddig_itemfinish", 0f));
        }
        /// <summary>
        /// The subscription lives only while enabled, and OnEnable makes a new one each time.
        /// </summary>
        void OnDisable()
        {
            disposable?.Dispose();
            disposable = null;
        }
    }
}
