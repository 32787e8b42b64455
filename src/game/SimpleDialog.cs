using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// The login acts' dialog: a title and a message, an OK and a close button. Config shows it
    /// with a context; either button hides it and runs the context's action for that button.
    /// </summary>
    public class SimpleDialog : MonoBehaviour
    {
        /// <summary>What a dialog shows and what its buttons do.</summary>
        public class Context
        {
            public string message;
            public string message2;
            public Action okAction;
            public Action closeAction;
        }

        [SerializeField] private TMP_Text text_message;
        [SerializeField] private TMP_Text text_message2;
        [SerializeField] private Button btn_ok;
        [SerializeField] private Button btn_close;

        private Context context;

        public void Config(Context context)
        {
            this.context = context;
            if (text_message != null)
                text_message.text = context.message;
            if (text_message2 != null)
                text_message2.text = context.message2;
            if (btn_ok != null)
            {
                btn_ok.onClick.RemoveAllListeners();
                btn_ok.onClick.AddListener(() => Close(this.context?.okAction));
            }
            if (btn_close != null)
            {
                btn_close.onClick.RemoveAllListeners();
                btn_close.onClick.AddListener(() => Close(this.context?.closeAction));
            }
            gameObject.SetActive(true);
        }

        private void Close(Action action)
        {
            gameObject.SetActive(false);
            context = null;
            action?.Invoke();
        }
    }
}
