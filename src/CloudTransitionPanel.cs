/*
 * Plays a cloud transition that waits for one resource download, then plays an exit animation and
 * destroys itself. SetBtn stores the callbacks and starts a half-second delay. ShowLoad then picks
 * the resource name and Init asks the load service for it. The progress bar and close button
 * appear only when that first load returns false. Success goes through OnClickConfrim, while a
 * failed progress event or the close button goes through OnClickClose. An EndTransition event ends
 * the panel when showCount is zero or below, and End disposes both subscriptions before the panel
 * is removed.
 */
using System;
using System.Collections;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using asap.core;

public class CloudTransitionPanel : MonoBehaviour
{
    private Animation ani;
    /// <summary>
    /// Subscription to EndTransition events, made in Awake; it is disposed in Dispose, so after End
    /// or OnDisable the panel ignores further EndTransition events.
    /// </summary>
    private IDisposable disposable;
    private Button btn_close;
    private ILoadResourceService loadResourceService;
    private Image bar;
    private GameObject bg_bar;

    /// <summary>
    /// 成功时调用!!!DownLoadPopupPanel.OnConfrim
    /// </summary>
    public Action OnConfrim;

    /// <summary>
    /// 关闭时调用!!!DownLoadPopupPanel.OnConfrim
    /// </summary>
    public Action OnCloseClick;

    /// <summary>
    /// When true, SetBtn does not count this show and OnClickConfrim leaves starting End to others;
    /// OnClickConfrim sets it to true after starting End once.
    /// </summary>
    bool externalClose;
    /// <summary>
    /// Subscription to LoadProgressEvent, created only after the first Load call returns false.
    /// </summary>
    IDisposable load;
    /// <summary>
    /// Highest progress applied so far, so the bar never moves back: events 0.3, 0.2, 0.5 give
    /// fills 0.3, 0.3, 0.5.
    /// </summary>
    float progress;
    string curName;
    /// <summary>
    /// Number of shows the panel will close itself; EndTransition only acts when this is zero or
    /// less, so SetBtn(false, ...) raising it to 1 makes an EndTransition before confirm or close
    /// do nothing.
    /// </summary>
    int showCount = 0;

    private void Awake()
    {
        ani = GetComponent<Animation>();

        disposable = GContext.OnEvent<EndTransition>()
            .Subscribe(EndTransition);

        loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        bg_bar = transform.Find("root/bg_bar").gameObject;
    }

    public void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
    }

    /// <summary>
    /// Each call starts its own delayed load, and a call with externalClose false adds one to
    /// showCount.
    /// </summary>
    public void SetBtn(bool externalClose, Action OnConfrim, Action OnCloseClick = null, string curName = "")
    {
        this.externalClose = externalClose;
        this.OnConfrim = OnConfrim;
        this.OnCloseClick = OnCloseClick;
        this.curName = curName;

        if (!externalClose)
            showCount++;

        StartCoroutine(StartShowBar());
    }

    System.Collections.IEnumerator StartShowBar()
    {
        yield return new WaitForSeconds(0.5f);
        ShowLoad();
    }

    void ShowLoad()
    {
        // The name is chosen in order: the passed curName, then the service's curName, then its
        // oldName. For example, an empty argument, an empty service curName and an oldName of "a"
        // load "a". If none of them is set, the error is logged and End runs.
        if (string.IsNullOrEmpty(curName))
        {
            if (string.IsNullOrEmpty(loadResourceService.oldName))
            {
                Debug.LogError("当前没有需要下载的资源; 请使用 loadResourceService.Load 或 .Loads 下载资源");
                StartCoroutine(End());
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(loadResourceService.curName))
                {
                    curName = loadResourceService.oldName;
                    Debug.LogWarning("当前没有需要下载的资源; 传入 curName 检查是否已下载");
                }
                else
                {
                    curName = loadResourceService.curName;
                }
            }
        }
        Init();
    }

    /// <summary>
    /// After the await, a null OnConfrim means no callback was given or a close or EndTransition
    /// cleared it, and the result is then ignored.
    /// </summary>
    private async void Init()
    {
        var isSucceeded = await loadResourceService.Load(curName);
        if (OnConfrim == null)
            return;
        progress = 0;
        if (isSucceeded)
        {
            bar.fillAmount = 1;
            OnClickConfrim();
        }
        else
        {
            btn_close.gameObject.SetActive(true);
            bg_bar.SetActive(true);
            bar.fillAmount = 0;
            // From here the outcome comes only from progress events, or from the close button
            // shown above.
            load = GContext.OnEvent<LoadProgressEvent>().Subscribe(OnLoadProgress);
        }
    }

    /// <summary>
    /// Clears OnConfrim before invoking OnCloseClick, so a later success cannot also fire the
    /// confirm callback.
    /// </summary>
    private void OnClickClose()
    {
        EndLoad();
        showCount--;
        OnConfrim = null;
        if (OnCloseClick != null)
        {
            OnCloseClick?.Invoke();
            OnCloseClick = null;
        }

        StartCoroutine(End());
    }

    void OnLoadProgress(LoadProgressEvent e)
    {
        // Events are matched against the service's current name, not the panel's curName field.
        if (e.name == loadResourceService.curName)
        {
            if (progress < e.progress)
            {
                progress = e.progress;
                bar.fillAmount = progress;
            }

            // If an event has both flags set, success wins.
            if (e.isSucceeded)
            {
                OnClickConfrim();
            }
            else if (e.isFailed)
            {
                OnClickClose();
            }
        }
    }

    async void OnClickConfrim()
    {
        EndLoad();
        if (!externalClose)
        {
            externalClose = true;
            StartCoroutine(End());
        }
        // The callback runs one frame after the exit animation has been started, and both
        // callbacks are then cleared so this path fires them at most once.
        await Awaiters.NextFrame;
        showCount--;
        OnConfrim?.Invoke();
        OnConfrim = null;
        OnCloseClick = null;
    }

    void EndLoad()
    {
        load?.Dispose();
        load = null;

        // Removing all listeners means a later click cannot reach OnClickClose again.
        btn_close.onClick.RemoveAllListeners();
        btn_close.gameObject.SetActive(false);
        bg_bar.SetActive(false);
    }

    public void EndTransition(EndTransition endTransition)
    {
        // A panel shown only with externalClose true keeps showCount at zero or below, so any
        // EndTransition closes it.
        if (showCount <= 0)
        {
            EndLoad();
            showCount--;
            OnConfrim = null;
            OnCloseClick = null;
            StartCoroutine(End());
        }
    }

    void OnDisable()
    {
        Dispose();
    }

    IEnumerator End()
    {
        ani.Play("cloud_out");
        // Subscriptions are released right away, and the 0.6 second wait then lets "cloud_out"
        // play before the UI type looked up from the object's name is destroyed.
        Dispose();
        yield return new WaitForSeconds(0.6f);
        UIManager.Instance.DestroyUI(UITypes.GetUIType(gameObject.name));
    }

    /// <summary>
    /// Nulling after disposing makes repeated calls from End and OnDisable harmless.
    /// </summary>
    void Dispose()
    {
        load?.Dispose();
        load = null;
        disposable?.Dispose();
        disposable = null;
    }
}
