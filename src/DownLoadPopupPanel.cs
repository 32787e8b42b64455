/*
 * Runs a download flow as a popup whose visible part appears only after a delay. Awake freezes the
 * show animation on its first frame and hides root, and StartShowPanel resumes it after showTime
 * seconds. SetBtn starts that timer and a half-second delay before Init loads the service's
 * current resource. Success ends in OnClickConfrim; a failed progress event or the close button
 * ends in OnClickClose. Both paths destroy the popup through the UI manager.
 */
using System;
using System.Collections;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using asap.core;

public class DownLoadPopupPanel : MonoBehaviour
{
    private Animator ani;
    private Button btn_close;
    private ILoadResourceService loadResourceService;
    private Image bar;
    private GameObject bg_bar;

    /// <summary>
    /// 成功时调用
    /// </summary>
    public Action OnConfrim;

    /// <summary>
    /// 关闭时调用
    /// </summary>
    public Action OnCloseClick;

    IDisposable load;
    float progress;

    /// <summary>
    /// Seconds before root is shown; a quick successful load destroys the popup within two frames,
    /// which can be before it ever appears.
    /// </summary>
    public int showTime = 3;

    private GameObject root;

    private void Awake()
    {
        root = transform.Find("root").gameObject;
        ani = GetComponent<Animator>();
        // Playing at normalized time 0 with speed 0 holds the first frame until StartShowPanel
        // sets speed back to 1.
        ani.Play("popup_common_show", 0, 0);
        ani.speed = 0;
        root.SetActive(false);
        loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        bar = transform.Find("root/mask_bg2/root/bg_bar/bar").GetComponent<Image>();
        bg_bar = transform.Find("root/mask_bg2/root/bg_bar").gameObject;
    }

    public void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
    }

    public void SetBtn(Action OnConfrim, Action OnCloseClick)
    {
        this.OnConfrim = OnConfrim;
        this.OnCloseClick = OnCloseClick;

        StartCoroutine(StartShowBar());
        StartCoroutine(StartShowPanel());
    }

    IEnumerator StartShowPanel()
    {
        yield return new WaitForSeconds(showTime);
        ani.speed = 1;
        root.SetActive(true);
    }

    IEnumerator StartShowBar()
    {
        yield return new WaitForSeconds(0.5f);
        Init();
    }

    private async void Init()
    {
        // Only the service's current name is used here; when it is empty the error is logged and
        // nothing is loaded.
        if (string.IsNullOrEmpty(loadResourceService.curName))
        {
            Debug.LogError("当前没有需要下载的资源; 请检查是否已下载 或 使用 loadResourceService.Load 或 .Loads 下载资源");
            return;
        }
        var isSucceeded = await loadResourceService.Load(loadResourceService.curName);
        // A null OnConfrim here means the close path already ran during the await, so the result
        // is dropped.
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
            // After a failed first attempt, only matching progress events decide success or
            // failure.
            load = GContext.OnEvent<LoadProgressEvent>().Subscribe(OnLoadProgress);
        }
    }

    private void OnClickClose()
    {
        EndLoad();
        OnConfrim = null;
        if (OnCloseClick != null)
        {
            OnCloseClick?.Invoke();
            OnCloseClick = null;
        }
        // The popup is destroyed at once, with no exit animation.
        UIManager.Instance.DestroyUI(UITypes.DownLoadPopupPanel);
    }

    void OnLoadProgress(LoadProgressEvent e)
    {
        // Events for other resource names are ignored; if both flags are set, success wins.
        if (e.name == loadResourceService.curName)
        {
            if (progress < e.progress)
            {
                progress = e.progress;
                bar.fillAmount = progress;
            }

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
        // One frame passes between hiding the bar and the callback, and another between the
        // callback and destruction.
        await Awaiters.NextFrame;
        OnConfrim?.Invoke();
        OnConfrim = null;
        OnCloseClick = null;
        await Awaiters.NextFrame;
        UIManager.Instance.DestroyUI(UITypes.DownLoadPopupPanel);
    }

    void EndLoad()
    {
        load?.Dispose();
        load = null;

        // Clearing listeners keeps a later click from running OnClickClose again.
        btn_close.onClick.RemoveAllListeners();
        btn_close.gameObject.SetActive(false);
        bg_bar.SetActive(false);
    }

    void OnDisable()
    {
        Dispose();
    }

    /// <summary>
    /// Releases only the progress subscription; nulling it makes repeat calls harmless.
    /// </summary>
    void Dispose()
    {
        load?.Dispose();
        load = null;
    }
}
