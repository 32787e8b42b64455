/*
 * Drives the home-screen piggy bank button. It hides itself unless the pack is activated and opens
 * the gift popup when clicked. While enabled, it shows a countdown refreshed every second and
 * fills a bar with progress toward the target. Progress events published through GContext update
 * that bar, either snapping it to the value before the gain or tweening the gain in. The
 * one-second subscription lives only between OnEnable and OnDisable, held in _timer.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnPiggyBank : MonoBehaviour
{
    private Image _bar;
    private TMP_Text _textTime;
    private Button _btn;
    private PiggyBankPackData _pbpd;
    /// <summary>
    /// Held so OnDisable can stop the one-second countdown started by the most recent OnEnable.
    /// </summary>
    private IDisposable _timer;

    void Awake()
    {
        _bar = transform.Find("bar").GetComponent<Image>();
        _textTime = transform.Find("text_time").GetComponent<TMP_Text>();
        _btn = GetComponent<Button>();
        _pbpd = GContext.container.Resolve<PiggyBankPackData>();
        if (!_pbpd.IsPackActivated)
        {
            gameObject.SetActive(false);
        }


        // AddTo(this) ties the subscription to this component's lifetime rather than its active
        // state, so progress events still reach UpdateBar while the button is hidden.
        GContext.OnEvent<PiggyBankProgressEvent>().Subscribe(UpdateBar).AddTo(this);
    }

    private void Start()
    {
        _btn.onClick.AddListener(OpenPanel);
    }

    private async void OpenPanel()
    {
        await UIManager.Instance.ShowUI(UITypes.GiftPiggyBankPopupPanel);
    }

    private void OnEnable()
    {
        _textTime.text = ConvertTools.ConvertTime2(_pbpd.RemainingTime);
        _timer = Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            _textTime.text = ConvertTools.ConvertTime2(_pbpd.RemainingTime);
            // Hides the button once time runs out or the purchase limit is reached; deactivation
            // triggers OnDisable, which disposes this same timer.
            if (_pbpd.RemainingTime.TotalSeconds <= 0 || _pbpd.PurchaseCount >= _pbpd.MaxCount)
            {
                gameObject.SetActive(false);
            }
        });
        // Example: Progress 30 with Target 120 gives a fill of 0.25; the float cast keeps the
        // division from being integer division, which would give 0.
        _bar.fillAmount = (float)_pbpd.Progress / _pbpd.Target;
    }

    private void OnDisable()
    {
        _timer?.Dispose();
    }

    private void UpdateBar(PiggyBankProgressEvent e)
    {
        // Type 0 sets the bar to the fill before the gain, e.g. Progress 50, addProgress 20,
        // Target 100 gives 0.3. Any other type tweens from the current fill up by
        // addProgress/Target over 0.5 s, so a type 0 event followed by another type shows the gain
        // animating.
        if (e.type == 0)
        {
            _bar.fillAmount = (float)(_pbpd.Progress - e.addProgress) / _pbpd.Target;
        }
        else
        {
            float pre = _bar.fillAmount;
            _bar.DOFillAmount(pre + (float)e.addProgress / _pbpd.Target, 0.5f);
        }
    }
}
