/*
 * Fills a Unity text component on the same GameObject with the string looked up for
 * localizationId, and keeps it current when a ChangeLanguageEvent is raised. Awake picks the
 * component kind from textType, applies the text once, then subscribes. OnDestroy disposes that
 * subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;
using asap.core;

namespace GameCore
{
    public class TextLocalization : MonoBehaviour
    {
        /// <summary>
        /// If left empty, the component does nothing: Awake returns before fetching a component or
        /// subscribing.
        /// </summary>
        [SerializeField]
        string localizationId;

        /// <summary>
        /// Selects which of the three component fields Awake fills and OnChangeLanguage writes; the
        /// other two stay null.
        /// </summary>
        [SerializeField]
        private TextType textType = TextType.TextMeshPro_UGUI;
        Text text;
        TextMeshProUGUI text_UGUI;
        TextMeshPro text_Pro;
        private IDisposable disposable;
        void Awake()
        {
            if (string.IsNullOrEmpty(localizationId))
                return;

            switch (textType)
            {
                case TextType.Text:
                    text = gameObject.GetComponent<Text>();
                    break;
                case TextType.TextMeshPro_UGUI:
                    text_UGUI = gameObject.GetComponent<TextMeshProUGUI>();
                    break;
                case TextType.TextMeshPro:
                    text_Pro = gameObject.GetComponent<TextMeshPro>();
                    break;
            }

            if (string.IsNullOrEmpty(localizationId))
                return;

            // Applies the current language right away, so the text is set before any language
            // change is raised.
            OnChangeLanguage();
            disposable = GContext.OnEvent<ChangeLanguageEvent>().Subscribe(OnChangeLanguage);
        }

        /// <summary>
        /// The default null lets Awake call this directly; the event argument itself is never read.
        /// </summary>
        private void OnChangeLanguage(ChangeLanguageEvent changeLanguageEvent=null)
        {
            var str = LocalizationMgr.GetText(localizationId);
            // An empty lookup result leaves whatever text is already shown.
            if (string.IsNullOrEmpty(str))
                return;
            switch (textType)
            {
                case TextType.Text:
                    // Unity's bool conversion also skips a component that was missing or has been
                    // destroyed.
                    if (text)
                        text.text = str;
                    break;
                case TextType.TextMeshPro_UGUI:
                    if (text_UGUI)
                        text_UGUI.text = str;
                    break;
                case TextType.TextMeshPro:
                    if (text_Pro)
                        text_Pro.text = str;
                    break;
            }
        }

        private void OnDestroy()
        {
            disposable?.Dispose();
            disposable = null;
        }
    }
}
