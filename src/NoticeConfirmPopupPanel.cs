/*
 * Shows confirm dialogs one at a time. Init wraps its arguments in a NoticeInfo and shows it at
 * once if none is current; otherwise it waits in a static queue. Every button runs its stored
 * callback and then OnClose, which clears the callbacks and either shows the next queued notice
 * with the show animation replayed or hides the panel. While enabled, the panel keeps UI input
 * unblocked and restores the block when disabled.
 */
using System.Collections;
using System.Collections.Generic;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoticeConfirmPopupPanel : MonoBehaviour
{
    private TMP_Text text_info;
    private TMP_Text text_title;
    private GameObject btn_1;
    private Button btn_confirm;
    private GameObject btn_2;
    private Button btn_click1;
    private TMP_Text btn_clickleft_text;
    private Button btn_click2;
    private TMP_Text btn_clickright_text;
    private Button btn_close;

    /// <summary>
    /// Loaded from the current notice by ShowCurrentNotice and cleared by ClearAction before the
    /// next one loads.
    /// </summary>
    private System.Action onConfirm;
    private System.Action onClickLeft;
    private System.Action onClickRight;
    private System.Action onClose;

    private Animator animator;
    /// <summary>
    /// Static, so the queue and current notice are shared by all instances and outlive any one
    /// panel; OnDestroy resets currentNotice but leaves the queue.
    /// </summary>
    private static Queue<NoticeInfo> noticeQuene = new Queue<NoticeInfo>();
    /// <summary>
    /// Null means no notice is on screen; Init uses this to choose between showing now and
    /// enqueuing.
    /// </summary>
    private static NoticeInfo currentNotice = null;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        text_info = transform.Find("root/text_info").GetComponent<TMP_Text>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        btn_1 = transform.Find("root/btn_1").gameObject;
        btn_confirm = transform.Find("root/btn_1/btn_confrim/btn_green").GetComponent<Button>();
        btn_2 = transform.Find("root/btn_2").gameObject;
        btn_click1 = transform.Find("root/btn_2/btn_back/btn_green").GetComponent<Button>();
        btn_clickleft_text = transform.Find("root/btn_2/btn_back/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        btn_click2 = transform.Find("root/btn_2/btn_confrim/btn_green").GetComponent<Button>();
        btn_clickright_text = transform.Find("root/btn_2/btn_confrim/btn_green/Ani_Container/p_text").GetComponent<TMP_Text>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        btn_confirm.onClick.AddListener(OnClickConfirm);
        btn_click1.onClick.AddListener(OnClick1);
        btn_click2.onClick.AddListener(OnClick2);
        btn_close.onClick.AddListener(OnClickClose);
    }

    private void OnEnable()
    {
        UIManager.UnblockInput();
    }

    private void OnDisable()
    {
        UIManager.RestoreInputBlock();
    }

    private void Update()
    {
        // Checked every frame, so any input block set while the dialog is open is lifted on the
        // next frame.
        if (UIManager.isInputBlocked())
        {
            UIManager.UnblockInput();
        }
    }

    private void OnDestroy()
    {
        // Without this, a destroyed panel would leave currentNotice set, and every later Init
        // would only enqueue.
        currentNotice = null;
    }
    private void OnClickConfirm()
    {
        onConfirm?.Invoke();
        OnClose();
    }
    private void OnClick2()
    {
        onClickRight?.Invoke();
        OnClose();
    }
    private void OnClick1()
    {
        onClickLeft?.Invoke();
        OnClose();
    }
    private void OnClickClose()
    {
        onClose?.Invoke();
        OnClose();
    }

    private void ClearAction()
    {
        onConfirm = null;
        onClickRight = null;
        onClickLeft = null;
        onClose = null;
    }

    private void OnClose()
    {
        lock (noticeQuene)
        {
            // Callbacks are cleared first so the previous notice's actions cannot fire from the
            // next one. TryDequeue writes straight into currentNotice and sets it to null when the
            // queue is empty.
            ClearAction();
            if (noticeQuene.TryDequeue(out currentNotice))
            {
                // Restarts the show animation from time 0, so each queued notice pops in as if
                // newly opened.
                animator.Play("popup_common_show", 0, 0);
                ShowCurrentNotice();
            }
            else
            {
                // Hidden rather than destroyed; with currentNotice now null, the next Init shows
                // immediately.
                UIManager.Instance.HideUI(UITypes.NoticeConfirmPopupPanel);
            }
        }
    } 

    /// <summary>
    /// 显示一个确认对话框
    /// </summary>
    /// <param name="type">对话框类型 1:显示一个按钮 2:显示两个按钮</param>
    /// <param name="title">标题</param>
    /// <param name="info">内容</param>
    /// <param name="onClickLeft">左侧按钮回调</param>
    /// <param name="onClickRight">右侧按钮回调</param>
    /// <param name="onClose">关闭回调</param>
    /// <param name="btn_left_text">左侧按钮</param>
    /// <param name="btn_right_text">右侧按钮</param>
    public void Init(int type, string title, string info, System.Action onClickLeft = null, System.Action onClickRight = null, System.Action onClose = null, string btn_left_text = "", string btn_right_text = "")
    {
        var noticeInfo = new NoticeInfo
        {
            type = type,
            title = title,
            info = info,
            onClickLeft = onClickLeft,
            onClickRight = onClickRight,
            onClose = onClose,
            btn_left_text = btn_left_text,
            btn_right_text = btn_right_text,
        };
        lock (noticeQuene)
        {
            // One lock covers both the check and the enqueue, so the queue and currentNotice are
            // read and changed together.
            if (currentNotice == null)
            {
                currentNotice = noticeInfo;
                ShowCurrentNotice();
            }
            else
            {
                noticeQuene.Enqueue(noticeInfo);
            }
        }
    }

    private void ShowCurrentNotice()
    {
        gameObject.SetActive(true);
        text_title.text = currentNotice.title;
        // An empty label falls back to the localized default text.
        if (currentNotice.btn_left_text != "")
        {
            btn_clickleft_text.text = currentNotice.btn_left_text;
        }
        else
        {
            btn_clickleft_text.text = LocalizationMgr.GetText("UI_COMMON_confirm");
        }
        if (currentNotice.btn_right_text != "")
        {
            btn_clickright_text.text = currentNotice.btn_right_text;
        }
        else
        {
            btn_clickright_text.text = LocalizationMgr.GetText("UI_COMMON_cancel");
        }

        // A type other than 1 or 2 shows neither button row, leaving only the close button.
        btn_1.SetActive(currentNotice.type == 1);
        btn_2.SetActive(currentNotice.type == 2);
        text_info.text = currentNotice.info;
        // The single confirm button reuses the left callback, so type-1 dialogs must pass their
        // action as onClickLeft.
        onConfirm = currentNotice.onClickLeft;
        onClickLeft = currentNotice.onClickLeft;
        onClickRight = currentNotice.onClickRight;
        onClose = currentNotice.onClose;
        // 移至最上层
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// Snapshot of one Init call, held in the queue until it is shown.
    /// </summary>
    private class NoticeInfo
    {
        public int type;
        public string title;
        public string info;
        public System.Action onClickLeft;
        public System.Action onClickRight;
        public System.Action onClose;
        public string btn_left_text = "";
        public string btn_right_text = "";
    }
}
