/*
 * Pools and shows modal message dialogs over the UI root. The static Show builds or reuses a
 * dialog, adds it to the static list of open dialogs, fills its texts through Set and picks the
 * picture and buttons by DialogType. Close moves a dialog from that list to the reuse stack.
 * Button handlers close first, then invoke the matching UnityEvent, then remove all listeners, so
 * a reused dialog starts without them. Static helpers find and close open dialogs by their content
 * text, and Reset empties both collections.
 */
using DG.Tweening;
using GameCore;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageDialog : MonoBehaviour
{
    /// <summary>
    /// Base canvas sorting order. OnEnable adds the open-dialog count to it, and Reset sets it back
    /// to 100.
    /// </summary>
    static int sortingOrder = 100;
    /// <summary>
    /// Open dialogs in the order they were shown; GetCurrent returns the last one.
    /// </summary>
    static List<MessageDialog> _messageDialogList = new List<MessageDialog>();
    /// <summary>
    /// Closed dialogs kept for reuse by Show; Close pushes onto it.
    /// </summary>
    static Stack<MessageDialog> _messageDialogStack = new Stack<MessageDialog>();

    /// <summary>
    /// Selects the picture and button layout in Show.
    /// </summary>
    public enum DialogType
    {
        Normal,
        BearOK,
        BearInfo,
        KingCoin,
    };

    public TextMeshProUGUI Title;
    public TextMeshProUGUI Content;
    public TextMeshProUGUI OkButtonText;
    public TextMeshProUGUI CancleButtonText;

    public RectTransform OkButton;
    public RectTransform CancleButton;
    public RectTransform FrameTrans;

    [HideInInspector]
    public UnityEvent OnOkButtonClick;
    [HideInInspector]
    public UnityEvent OnCancleButtonClick;
    [HideInInspector]
    public UnityEvent OnInfoButtonClick;

    public GameObject kingImage;
    public GameObject kingCoinImage;
    public GameObject bearImage;
    public GameObject yellowButton;
    public GameObject infoButton;

    /// <summary>
    /// Seconds left on a countdown dialog; a value of zero or less means Update runs no countdown.
    /// </summary>
    private float _countDownTimer;
    /// <summary>
    /// Whole seconds last written to the OK label, so the label changes only when the integer part
    /// drops.
    /// </summary>
    private int _countDownTimerInt;
    /// <summary>
    /// Whether input was blocked when Set ran; Close restores the block only in that case.
    /// </summary>
    private bool _isPreviousInputBlocked = false;
    private RectTransform _contentCachTrans;
    /// <summary>
    /// Heights read in Awake from the prefab layout; Set grows the frame starting from them.
    /// </summary>
    private float _frameBaseHeight;
    private float _contentBaseHeight;
    /// <summary>
    /// Show refuses a new dialog once the list holds more than this many. With 10 open an 11th
    /// still opens, but a 12th does not.
    /// </summary>
    private const int MAX_DIALOG_NUM = 10;

    public static MessageDialog ShowBear(string message, bool useCancle = false, string title = "", string ok = "", string cancle = "")
    {
        return Show(message, useCancle, title, ok, cancle, DialogType.BearOK);
    }

    public static MessageDialog ShowBearInfo(string message, bool useCancle = false, string title = "", string ok = "", string cancle = "")
    {
        return Show(message, useCancle, title, ok, cancle, DialogType.BearInfo);
    }


    public static MessageDialog ShowKingCoin(string message, bool useCancle = false, string title = "", string ok = "", string cancle = "")
    {
        return Show(message, useCancle, title, ok, cancle, DialogType.KingCoin);
    }


    public static MessageDialog ShowErrorDialog(int error_code, string error_reason)
    {
        string dialog_title = string.Empty;
        string dialog_body = string.Empty;
        string dialog_confirm = string.Empty;
        // Code 10001 and five negative codes get their own text sets; any other code shows a
        // generic text with the number appended. The event is raised before Show, so it fires even
        // when Show returns null.
        if (error_code == 10001)
        {
            dialog_title = LocalizationMgr.GetText("Error");
            dialog_body = LocalizationMgr.GetText("ErrorMsg");
            dialog_confirm = LocalizationMgr.GetText("Confirm");
        }
        else if (error_code == -1 ||
                 error_code == -3 ||
                 error_code == -5 ||
                 error_code == -6 ||
                 error_code == -20)
        {
            dialog_title = LocalizationMgr.GetText(TextIds.CONNECTION_LOST);
            dialog_body = LocalizationMgr.GetText(TextIds.SERVER_IS_MAINTAINING);
            dialog_confirm = LocalizationMgr.GetText(TextIds.OK);
        }
        else
        {
            dialog_title = LocalizationMgr.GetText(TextIds.OOPS);
            dialog_body = string.Format("{0}\nError Code: {1}", LocalizationMgr.GetText(TextIds.STH_WENT_WRONG), error_code);
            dialog_confirm = LocalizationMgr.GetText(TextIds.OK);
        }

        GameEventMgr.Instance.Raise(GameEvents.ShowErrorDialog);

        MessageDialog dialog = Show(dialog_body, false, dialog_title, dialog_confirm);
        return dialog;
    }

    public static MessageDialog Show(string message, bool useCancle = false, string title = "", string ok = "", string cancle = "", DialogType type = DialogType.Normal)
    {

        // Returns null when there is no UI root, when the message is already on an open dialog, or
        // when too many dialogs are open; callers must check for null.
        if (UIManager.Instance == null)
            return null;

        if (IsShowing(message))
        {
            return null;
        }

        if (_messageDialogList.Count > MAX_DIALOG_NUM)
        {
            return null;
        }

        MessageDialog dialog = null;
        // A pooled dialog keeps the listeners left from its last use unless they were cleared
        // when it closed.
        if (_messageDialogStack.Count > 0)
        {
            dialog = _messageDialogStack.Pop();
        }

        // With no pooled dialog, the prefab is instantiated synchronously under the UI root. The
        // name counts the open dialogs at that moment.
        if (dialog == null)
        {
            var go = Addressables.InstantiateAsync(UITypes.MessageDialog.Path, UIManager.Instance.transform, false, true).WaitForCompletion();
            dialog = go != null ? go.GetComponent<MessageDialog>() : null;
            if (dialog != null)
            {
                dialog.gameObject.name = "MessageDialog" + _messageDialogList.Count;
            }
        }

        if (dialog != null)
        {
            UIManager.Instance.PutOnTop(dialog.transform);

            _messageDialogList.Add(dialog);

            dialog.Set(title, message, ok, cancle);
            dialog.gameObject.SetActiveAsNeed(true);
            // Bear types show the bear picture, KingCoin shows the coin picture, and every other
            // type shows the king picture.
            if (type == DialogType.BearOK || type == DialogType.BearInfo)
            {
                dialog.kingImage.SetActiveAsNeed(false);
                dialog.kingCoinImage.SetActiveAsNeed(false);
                dialog.bearImage.SetActiveAsNeed(true);
            }
            else if (type == DialogType.KingCoin)
            {
                dialog.kingImage.SetActiveAsNeed(false);
                dialog.kingCoinImage.SetActiveAsNeed(true);
                dialog.bearImage.SetActiveAsNeed(false);
            }
            else
            {
                dialog.kingImage.SetActiveAsNeed(true);
                dialog.kingCoinImage.SetActiveAsNeed(false);
                dialog.bearImage.SetActiveAsNeed(false);
            }

            // BearOK and BearInfo each show only their own single button and hide OK and cancel.
            // Other types show OK, plus cancel when useCancle is true.
            if (type == DialogType.BearOK)
            {
                dialog.yellowButton.SetActive(true);
                dialog.infoButton.SetActive(false);
                dialog.OkButton.gameObject.SetActiveAsNeed(false);
                dialog.CancleButton.gameObject.SetActiveAsNeed(false);
            }
            else if (type == DialogType.BearInfo)
            {
                dialog.yellowButton.SetActive(false);
                dialog.infoButton.SetActive(true);
                dialog.OkButton.gameObject.SetActiveAsNeed(false);
                dialog.CancleButton.gameObject.SetActiveAsNeed(false);
            }
            else
            {
                if (useCancle)
                {
                    dialog.OkButton.gameObject.SetActiveAsNeed(true);
                    dialog.CancleButton.gameObject.SetActiveAsNeed(true);
                }
                else
                {
                    dialog.OkButton.gameObject.SetActiveAsNeed(true);
                    dialog.CancleButton.gameObject.SetActiveAsNeed(false);
                }
            }

            // Plays the popup animation on the frame; OnScaleUpComplete then sets its scale to
            // exactly one.
            dialog.FrameTrans.Popup(dialog.OnScaleUpComplete);
            UIManager.ClearWaitingBlock();
        }

        return dialog;
    }

    public static void ShowSomethingWrong()
    {
        MessageDialog dialog = Show(LocalizationMgr.GetText(TextIds.STH_WENT_WRONG), false, LocalizationMgr.GetText(TextIds.OOPS));
        if (dialog != null)
        {
            dialog.OnOkButtonClick.AddListener(() =>
            {
            });
        }
    }

    /// <summary>
    /// The OK label shows whole seconds. Update counts down and presses OK when the time runs out.
    /// </summary>
    public static MessageDialog ShowCountDownMessage(string content, float count_down_timer)
    {
        MessageDialog dialog = Show(content);
        if (dialog != null)
        {
            dialog._countDownTimer = count_down_timer;
            dialog._countDownTimerInt = (int)count_down_timer;
            dialog.OkButtonText.text = string.Format(LocalizationMgr.GetText(TextIds.OK_COUNT_DOWN), (int)count_down_timer);
        }
        return dialog;
    }

    public static MessageDialog GetCurrent()
    {
        MessageDialog current = null;
        if (_messageDialogList.Count > 0)
        {
            current = _messageDialogList[_messageDialogList.Count - 1];
        }
        return current;
    }

    /// <summary>
    /// Matches the exact content text against every open dialog, so Show never opens two dialogs
    /// with the same text.
    /// </summary>
    public static bool IsShowing(string message)
    {
        bool isShowing = false;
        if (_messageDialogList.Count > 0)
        {
            for (int i = 0; i < _messageDialogList.Count; i++)
            {
                if (string.Compare(message, _messageDialogList[i].Content.text) == 0)
                {
                    isShowing = true;
                    break;
                }
            }
        }
        return isShowing;
    }

    /// <summary>
    /// Walks backward because Close removes the dialog from the list during the loop. Every open
    /// dialog with that text closes without invoking its listeners.
    /// </summary>
    public static void CloseDialgWithMessage(string message)
    {
        int count = _messageDialogList.Count;
        if (count > 0)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                MessageDialog dialog = _messageDialogList[i];
                if (string.Compare(message, dialog.Content.text) == 0)
                {
                    dialog.Close();
                }
            }
        }
    }

    public static void Reset()
    {
        CloseAll();
        _messageDialogList.Clear();
        _messageDialogStack.Clear();
        sortingOrder = 100;
    }

    /// <summary>
    /// Each Close removes the dialog at index 0, so the loop ends. Destroyed entries, which compare
    /// as null, are removed directly. Listeners are cleared first because Close invokes none and
    /// the dialog goes back to the pool.
    /// </summary>
    public static void CloseAll()
    {
        while (_messageDialogList.Count > 0)
        {
            var dialog = _messageDialogList[0];
            if (dialog != null)
            {
                dialog.ClearListeners();
                dialog.Close();
            }
            else
            {
                _messageDialogList.RemoveAt(0);
            }
        }
    }

    #region MonoBehavior's methods
    void Awake()
    {
        Title = transform.Find("Dialog/Title").GetComponent<TextMeshProUGUI>();
        Content = transform.Find("Dialog/ContentArea/Content").GetComponent<TextMeshProUGUI>();

        OkButtonText = transform.Find("Dialog/OKButton/Text").GetComponent<TextMeshProUGUI>();
        CancleButtonText = transform.Find("Dialog/CancelButton/Text").GetComponent<TextMeshProUGUI>();

        OkButton = transform.Find("Dialog/OKButton").GetComponent<RectTransform>();
        CancleButton = transform.Find("Dialog/CancelButton").GetComponent<RectTransform>();
        FrameTrans = transform.Find("Dialog").GetComponent<RectTransform>();

        // Base heights are taken from the prefab before any text is set.
        _contentCachTrans = Content.rectTransform;
        _frameBaseHeight = FrameTrans.rect.height;
        _contentBaseHeight = _contentCachTrans.rect.height;
    }

    void OnEnable()
    {
        Canvas self = GetComponent<Canvas>();
        if (self != null)
        {
            // E.g. with two dialogs listed, this canvas gets order 102, so later dialogs draw
            // above earlier ones.
            self.sortingOrder = sortingOrder + _messageDialogList.Count;
        }
    }

    void Update()
    {
        // E.g. starting at 3.0, the label reads 2 after the first frame because the cast
        // truncates. OK is pressed once the time falls below epsilon.
        if (_countDownTimer > Mathf.Epsilon)
        {
            _countDownTimer -= Time.deltaTime;

            if (_countDownTimerInt != (int)_countDownTimer)
            {
                _countDownTimerInt = (int)_countDownTimer;
                OkButtonText.text = string.Format(LocalizationMgr.GetText(TextIds.OK_COUNT_DOWN), _countDownTimerInt);
            }

            if (_countDownTimer < Mathf.Epsilon)
            {
                OkButtonClick();
            }
        }
    }
    #endregion

    public void Set(string title, string message, string ok, string cancle)
    {
        // Input is unblocked while the dialog is up so its buttons respond, and the earlier state
        // is kept for Close.
        _isPreviousInputBlocked = UIManager.isInputBlocked();
        if (_isPreviousInputBlocked)
        {
            UIManager.UnblockInput();
        }

        Content.text = message;
        //内容自动高度
        _contentCachTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Content.preferredHeight);
        // The frame grows by the text's extra height. A base frame of 400, base content of 100 and
        // a preferred height of 160 give a frame of 460; shorter text keeps the base height.
        float sizeY = _frameBaseHeight;
        if (Content.preferredHeight > _contentBaseHeight)
        {
            sizeY = _frameBaseHeight + Content.preferredHeight - _contentBaseHeight;
        }
        FrameTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sizeY);

        // An empty title hides the title object. Empty button texts fall back to the localized OK
        // and cancel texts.
        if (Title != null)
        {
            if (!string.IsNullOrEmpty(title))
            {
                Title.text = title;
                Title.gameObject.SetActiveAsNeed(true);
            }
            else
            {
                Title.gameObject.SetActiveAsNeed(false);
            }
        }

        if (OkButtonText != null)
        {
            if (string.IsNullOrEmpty(ok))
            {
                OkButtonText.text = LocalizationMgr.GetText(TextIds.OK);
            }
            else
            {
                OkButtonText.text = ok;
            }
        }

        if (CancleButtonText != null)
        {
            if (string.IsNullOrEmpty(cancle))
            {
                CancleButtonText.text = LocalizationMgr.GetText(TextIds.CANCEL); ;
            }
            else
            {
                CancleButtonText.text = cancle;
            }
        }
    }

    void OnScaleUpComplete()
    {
        FrameTrans.localScale = Vector3.one;
    }

    /// <summary>
    /// Chooses cancel when the cancel button is visible and OK otherwise, as CloseButtonClick does.
    /// </summary>
    void OnEscape()
    {
        bool isCancle = CancleButton.gameObject.activeSelf;
        Close();
        if (isCancle)
        {
            OnCancleButtonClick.Invoke();
        }
        else
        {
            OnOkButtonClick.Invoke();
        }
        OnCancleButtonClick.RemoveAllListeners();
        OnOkButtonClick.RemoveAllListeners();
    }

    void ClearListeners()
    {
        OnOkButtonClick.RemoveAllListeners();
        OnCancleButtonClick.RemoveAllListeners();
    }

    /// <summary>
    /// Returns the dialog to the pool and stops frame tweens without completing them. It invokes no
    /// listeners and leaves them in place.
    /// </summary>
    public void Close()
    {
        gameObject.SetActiveAsNeed(false);
        _messageDialogList.Remove(this);
        _messageDialogStack.Push(this);
        _countDownTimer = 0f;

        FrameTrans.DOKill(false);

        if (_isPreviousInputBlocked)
        {
            UIManager.RestoreInputBlock();
        }
    }

    public void CloseButtonClick()
    {
        // Close runs before the listeners, so the dialog is already off the open list when they
        // run.
        Close();
        if (CancleButton.gameObject.activeSelf)
        {
            OnCancleButtonClick.Invoke();
        }
        else
        {
            OnOkButtonClick.Invoke();
        }
        ClearListeners();
    }

    /// <summary>
    /// Leaves the dialog open and keeps its listeners.
    /// </summary>
    public void InfoButtonClick()
    {
        OnInfoButtonClick.Invoke();
    }

    public void OkButtonClick()
    {
        Close();
        OnOkButtonClick.Invoke();
        ClearListeners();
    }

    public void CancleButtonClick()
    {
        Close();
        OnCancleButtonClick.Invoke();
        ClearListeners();
    }
}
