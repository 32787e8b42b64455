/*
 * Shows a one-line toast on one shared panel instance. Show first awaits ShowInit, which fetches
 * the panel from UIManager and caches its component. It then brings the panel to the front, sets
 * the text and re-enables it.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using GameCore;

public class ToastPanel : MonoBehaviour
{
    private TMP_Text text_toast;
    private CanvasGroup canvasGroup;

    private static ToastPanel _instance;

    /// <summary>
    /// ShowInit sets this before its await, so later calls skip fetching. Only OnDestroy clears it.
    /// </summary>
    static bool isShowing = false;

    public static async void Show(string text)
    {
        await ShowInit();
        if(_instance == null)
        {
            return;
        }
        // Turning the object off and then on makes components that react to being enabled run
        // again, even when the toast is already visible.
        _instance.gameObject.SetActive(false);
        _instance.transform.SetAsLastSibling();
        _instance.SetToast(text);
        _instance.gameObject.SetActive(true);
    }

    static async Task ShowInit()
    {
        if (!isShowing)
        {
            isShowing = true;
            var go = await UIManager.Instance.GetUIAsync(UITypes.ToastPanel);
            if (go != null)
            {
                _instance = go.GetComponent<ToastPanel>();
            }
        }
    }

    private void OnDestroy()
    {
        isShowing = false;
    }

    private void Awake()
    {
        text_toast = transform.Find("resource/p_text").GetComponent<TMP_Text>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void SetToast(string text)
    {
        text_toast.text = text;
    }
}
