/*
 * Drives a two-state slide switch whose knob, the "Scrollbar" child, sits at +movePosX when on and
 * -movePosX when off. A click flips the state, tweens the knob and raises onToggle. SetState and
 * SetStateSmooth set the state from code without raising onToggle, and OverrideListener replaces
 * the default flip.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

    public class BtnSwitch :MonoBehaviour
    {
        public float movePosX = 60 ;
        public Button btn_on;
        public UnityEvent<bool> onToggle;

        private bool isOn;
        private bool hasListener;

        private void Awake()
        {
            btn_on = transform.Find("Scrollbar").GetComponent<Button>();
        }
        /// <summary>
        /// The listener is added on the first OnEnable only and never removed on disable, so a
        /// re-enable adds no second flip and keeps an override.
        /// </summary>
        private void OnEnable() 
        {
            if (hasListener) return;
            hasListener = true;
            btn_on.onClick.AddListener(() => 
            { 
                OnToggle(!isOn);
            });
        }

        private void OnToggle(bool _isOn)
        {
            isOn = _isOn;
            // DOKill(false) stops a running move without jumping to its end, so a quick second
            // click reverses from the knob's current position.
            btn_on.transform.DOKill(false);
            btn_on.transform.DOLocalMoveX(isOn ? movePosX : -movePosX, 0.2f);
            onToggle?.Invoke(isOn);
        }

        public void SetState(bool _isOn)
        {
            isOn = _isOn;
            // Example: with movePosX 60, on places the knob at (60, 0, 0) and off at (-60, 0, 0),
            // with no tween.
            btn_on.transform.localPosition = new Vector3(isOn ? movePosX : -movePosX, 0,0);
        }

        public void SetStateSmooth(bool _isOn)
        {
            isOn = _isOn;
            btn_on.transform.DOKill(false);
            btn_on.transform.DOLocalMoveX(isOn ? movePosX : -movePosX, 0.3f);
        }

        public void OverrideListener(Action<bool> action)
        {
            // This also removes the built-in flip, so the action receives the current isOn and the
            // knob moves only if the action calls SetState or SetStateSmooth.
            btn_on.onClick.RemoveAllListeners();
            btn_on.onClick.AddListener(() =>
            {
                action(isOn);
            });
        }

        private void OnDestroy()
        {
            btn_on.onClick.RemoveAllListeners();
        }
    }
