/*
 * Shows the selection pack button while the pack is activated, with a countdown updated every
 * second while enabled. It hides itself when time runs out or the purchase limit is reached, and
 * clicking opens the gift selection panel.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnSelectionPack : MonoBehaviour
{
    private TMP_Text _textTime;
    private SelectionPackData _selectionPackData;
    private Button _btn;

    void Awake()
    {
        _textTime = transform.Find("text_time").GetComponent<TMP_Text>();
        _btn = GetComponent<Button>();
        _selectionPackData = GContext.container.Resolve<SelectionPackData>();
        if (!_selectionPackData.IsPackActivated)
        {
            gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        _btn.onClick.AddListener(async () => { await UIManager.Instance.ShowUI(UITypes.GiftSelectionPanel); });
    }

    private void OnEnable()
    {
        _textTime.text = ConvertTools.ConvertTime2(_selectionPackData.RemainingTime);
        // Each OnEnable subscribes a new interval, which is held until the component is destroyed
        // through AddTo(this).
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            _textTime.text = ConvertTools.ConvertTime2(_selectionPackData.RemainingTime);
            // Either condition hides the button: remaining time at or below zero seconds, or
            // PurchaseCount having reached MaxPurchaseCount.
            if (_selectionPackData.RemainingTime.TotalSeconds <= 0 || _selectionPackData.PurchaseCount >= _selectionPackData.MaxPurchaseCount)
            {
                gameObject.SetActive(false);
            }
        }).AddTo(this);
    }
}
