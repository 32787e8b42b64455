/*
 * Drives the bargain pack button: it shows a countdown, keeps a progress bar toward the next
 * discount target, and hides once time runs out or purchases reach the maximum. Awake hides the
 * button when the pack is inactive and subscribes to progress events for the object's lifetime.
 * Each OnEnable starts a one-second UniRx timer that OnDisable disposes, so only one timer runs at
 * a time. UpdateBar either sets the bar directly or animates it, depending on the event type.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using cfg;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class HomeBtnBargain : MonoBehaviour
{
    private Image _bar;
    private TMP_Text _textTime;
    private Button _btn;
    private BargainPackData _bpd;
    private IDisposable _timer;
    private Tables _tables;

    void Awake()
    {
        _bar = transform.Find("bar").GetComponent<Image>();
        _textTime = transform.Find("text_time").GetComponent<TMP_Text>(); 
        _btn = GetComponent<Button>();
        _bpd = GContext.container.Resolve<BargainPackData>();   
        if(!_bpd.IsPackActivated)  
        {
            this.gameObject.SetActive(false);
        }
        // AddTo(this) ends the subscription with this object. It is made even when Awake has just
        // hidden the button.
        GContext.OnEvent<BargainPackProgressEvent>().Subscribe(UpdateBar).AddTo(this);
        _tables = GContext.container.Resolve<Tables>();  
    }

    void Start()
    {
        _btn.onClick.AddListener(async() => {
            await UIManager.Instance.ShowUI(UITypes.GiftBargainPopupPanel);
        });
    }

    void OnEnable()
    {
        _textTime.text = ConvertTools.ConvertTime2(_bpd.RemainingTime);

        _timer = Observable.Interval(TimeSpan.FromSeconds(1f)).Subscribe(_ => {

            _textTime.text = ConvertTools.ConvertTime2(_bpd.RemainingTime);

            if (_bpd.RemainingTime.TotalSeconds <= 0f || _bpd.PurchaseCount >= _bpd.MaxCount)
            {
                // Deactivating from inside the tick runs OnDisable, which disposes this same
                // timer.
                this.gameObject.SetActive(false);
            }
        });

        // The bar fill is Progress/NextTarget. For example, 30 of 120 gives 0.25.
        _bar.fillAmount = (float)_bpd.Progress/(float)_bpd.NextTarget;
    }

    void OnDisable()
    {
        _timer?.Dispose();
    }

    private void UpdateBar(BargainPackProgressEvent e)
    {
        SpecialPack pack = _tables.TbSpecialPack[_bpd.PackID];
        int discLvl = _bpd.DiscountLvl;
        // progress is the value before this event's addition. A negative result means the addition
        // crossed into a new discount level.
        int progress = _bpd.Progress - e.addProgress;
        if(e.type == 0)
        {
            // Rebuilds the earlier progress by adding back level thresholds, from the current
            // level downward, until the value is non-negative. For example, Progress 10, add 30
            // and DiscountList[lvl] 50 gives -20 + 50 = 30.
            while(progress < 0 && discLvl >= 0)
            {
                progress += pack.DiscountList[discLvl];
                discLvl--;
            }
            _bar.fillAmount = (float)progress/(float)_bpd.NextTarget;
        }
        else
        {
            float fill = _bar.fillAmount;
            // With no level crossed, the bar tweens up by addProgress/NextTarget over 0.5 s. A
            // crossing plays the fill-reset-fill sequence instead.
            if(progress >= 0)
            {
                DOTweenModuleUI.DOFillAmount(_bar, fill + (float)e.addProgress/(float)_bpd.NextTarget, .5f);
            }
            else
            {
                PlayBarAnimation();
            }
        }        
    }

    /// <summary>
    /// Fills to full, waits 500 ms, resets to empty, then tweens to the new ratio. UpdateBar does
    /// not await it, so UpdateBar returns at once.
    /// </summary>
    private async Task PlayBarAnimation()
    {
        DOTweenModuleUI.DOFillAmount(_bar, 1f, .5f);
        await Task.Delay(500);
        _bar.fillAmount = 0f;
        DOTweenModuleUI.DOFillAmount(_bar, (float)_bpd.Progress/(float)_bpd.NextTarget, .5f);
        await Task.Delay(500);
    }
}
