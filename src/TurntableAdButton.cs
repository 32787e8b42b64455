/*
 * Drives the turntable's ad button: it shows either a countdown to the next ad or a free label,
 * opens the ad popup on click, and re-evaluates itself when that popup reports it closed.
 * InitializeButton is the one place that picks the state; Start runs it once and OnAdPanelClose
 * runs it again after each popup session, while SetTimer keeps the countdown text live in between.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using game;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class TurntableAdButton : MonoBehaviour
{
    [SerializeField] Button _btnAd;
    [SerializeField] TMP_Text _textTime;
    [SerializeField] TMP_Text _textFree;

    private TurntableAdPopupPanel _adPanel;
    private IDisposable _timer;
    private PlayerShopData _playerShopData;
    
    private void Awake()
    {   
        // Resolved in Awake so it is ready before Start calls InitializeButton.
        _playerShopData = GContext.container.Resolve<PlayerShopData>();
    }

    private void Start()
    {
        _btnAd.onClick.AddListener(async () =>
        {
            await OpenAddPanel();
        });
        
        InitializeButton();
    }

    private void OnDestroy()
    {
        _timer?.Dispose();
        _timer = null;
    }

    void InitializeButton()
    {
        // Positive while the next ad is still in the future; e.g. a next ad 30 s away gives 30 s,
        // which takes the countdown branch below.
        var time = _playerShopData.GetTurnTableNextAdTime() - ZZTimeHelper.UtcNow().UtcNowOffset();
        // Hiding the object does not return early; the label state below is still set.
        if (_playerShopData.IsTurntableAdMaxOut())
        {
            gameObject.SetActive(false);
        }
        // The 1-second margin matches the tick check in SetTimer, so both treat the last second as
        // already free.
        if (time.TotalSeconds > 1)
        {
            SetTimer();
            _textTime.gameObject.SetActive(true);
            _textFree.gameObject.SetActive(false);
        }
        else
        {
            _textTime.gameObject.SetActive(false);
            _textFree.gameObject.SetActive(true);
        }
    }

    async Task OpenAddPanel()
    {
        _adPanel = (await UIManager.Instance.ShowUI(UITypes.TurntableAdPopupPanel)).GetComponent<TurntableAdPopupPanel>();
        // The popup raises OnClosePanel just before destroying itself, which brings control back
        // here to refresh the button.
        _adPanel.OnClosePanel += OnAdPanelClose;
    }

    void SetTimer()
    {
        // Disposing first keeps repeated calls from stacking several one-second subscriptions that
        // write the same text.
        _timer?.Dispose();
        // Unlike InitializeButton, this reads the target time by parsing the stored string.
        DateTime nextAdTime = DateTime.Parse(_playerShopData.TurntableAdData.time);
        var time = nextAdTime - ZZTimeHelper.UtcNow().UtcNowOffset();
        _textTime.text = ConvertTools.ConvertTime2(time);
        _timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe((_) =>
        {
            TimeSpan remainingTime = nextAdTime - ZZTimeHelper.UtcNow().UtcNowOffset();
            _textTime.text = ConvertTools.ConvertTime2(remainingTime);
            if (remainingTime.TotalSeconds <= 1)
            {
                _textTime.gameObject.SetActive(false);
                _textFree.gameObject.SetActive(true);
            }
        });
    }

    void OnAdPanelClose()
    {
        InitializeButton();
        if (_playerShopData.IsTurntableAdMaxOut())
        {
            gameObject.SetActive(false);
        }
    }
}
