/*
 * Popup that reports download progress for the resource set named by ILoadResourceService.curName
 * and lets the player confirm or back out. Start hooks up the buttons and begins Init, which
 * awaits the load. A finished load fills the bar at once; otherwise the panel follows
 * LoadProgressEvent messages until it is destroyed. SetBtn picks the one-button or two-button
 * layout and stores the callbacks that the buttons fire before the popup destroys itself.
 */
using System;
using asap.core;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FishingDownLoadPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private ILoadResourceService loadResourceService;
    private Image bar;
    private TMP_Text text_info;
    private IDisposable disposable;
    private GameObject btn_1;
    private GameObject btn_2;
    private Button btn_confrim;
    private Button btn_back2;
    private Button btn_confrim2;
    public Action OnBack;
    public Action OnConfrim;
    /// <summary>
    /// Last reported progress; float.MaxValue marks a load already complete so the confirm check
    /// passes.
    /// </summary>
    private float progress;
    /// <summary>
    /// Bytes per megabyte (1024 × 1024).
    /// </summary>
    const long byte2mb = 1048576L;


    private void Awake()
    {
        loadResourceService = GContext.container.Resolve<ILoadResourceService>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        text_info = transform.Find("root/text_info").GetComponent<TMP_Text>();
        btn_1 = transform.Find("root/btn_1").gameObject;
        btn_2 = transform.Find("root/btn_2").gameObject;
        btn_confrim = transform.Find("root/btn_1/btn_confrim/btn_green").GetComponent<Button>();
        btn_back2 = transform.Find("root/btn_2/btn_back/btn_green").GetComponent<Button>();
        btn_confrim2 = transform.Find("root/btn_2/btn_confrim/btn_green").GetComponent<Button>();
    }

    public void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
        btn_confrim.onClick.AddListener(OnClickConfrim);
        btn_back2.onClick.AddListener(OnClickBack);
        btn_confrim2.onClick.AddListener(OnClickConfrim);
        Init();
    }

    public void SetBtn(Action OnBack, Action OnConfrim)
    {
        this.OnBack = OnBack;
        this.OnConfrim = OnConfrim;
        // A null back callback shows the single-confirm row btn_1; otherwise the back-and-confirm
        // row btn_2 is shown.
        btn_1.SetActive(OnBack == null);
        btn_2.SetActive(OnBack != null);
    }

    private void OnClickBack()
    {
        OnBack?.Invoke();
        OnClickClose();
    }

    private async void Init()
    {
        bool isComplete = await loadResourceService.Load(loadResourceService.curName);
        // Unity's overloaded null check is true if the panel was destroyed during the await, so
        // destroyed widgets are not touched.
        if (this == null) return;
        text_info.text = LocalizationMgr.GetFormatTextValue("UI_FishingDownLoadPopupPanel_1", 0);
        if (isComplete)
        {
            bar.fillAmount = 1f;
            progress = float.MaxValue;
        }
        else
        {
            bar.fillAmount = 0;
            // The subscription is kept so OnDestroy can dispose it.
            disposable = GContext.OnEvent<LoadProgressEvent>().Subscribe(OnLoadProgress);
        }
    }

    private void OnClickConfrim()
    {
        // The confirm callback runs only once progress has gone above 1; before that, confirm just
        // closes the popup.
        if (progress > 1)
        {
            OnConfrim?.Invoke();
        }
        OnClickClose();
    }

    private void OnClickClose()
    {
        // Callbacks are cleared before destroying so they cannot be invoked again.
        OnBack = null;
        OnConfrim = null;
        UIManager.Instance.DestroyUI(UITypes.FishingDownLoadPopupPanel);
    }

    private void OnLoadProgress(LoadProgressEvent e)
    {
        // Events for other resource names are ignored.
        if (e.name == loadResourceService.curName)
        {
            this.progress = e.progress;
            float num = e.progress;
            // The bar and text are capped at 100%, while the raw value stays in the field for the
            // confirm check.
            if (num > 1) num = 1;
            // For a 52428800-byte download at 0.5 this gives "25.0MB/50.0MB" followed by the
            // percentage.
            string progress = "\n" +
                              (num * e.totalDownloadSize / byte2mb).ToString("0.0") + "MB"
                              + "/" + (e.totalDownloadSize / (float)byte2mb).ToString("0.0") + "MB"
                              + " (" + num.ToPercentageString() + ")";
            text_info.text = LocalizationMgr.GetFormatTextValue("UI_FishingDownLoadPopupPanel_1", progress);
            bar.fillAmount = num;
        }
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
