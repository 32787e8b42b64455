/*
 * Shows the rod selection pack button only while the pack is activated. A countdown refreshes
 * every second and also re-checks activation, and clicking opens the gift popup.
 */
using asap.core;
using DG.Tweening;
using GameCore;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class HomeBtnRodSelection : MonoBehaviour
{
    private TMP_Text _textTimer;
    /// <summary>
    /// Resolved in the field initializer, so the container must already hold RodSelectionPackData
    /// when the component is created.
    /// </summary>
    private readonly RodSelectionPackData _rspd = GContext.container.Resolve<RodSelectionPackData>();
    private Button _btn;
    private cfg.TbItem _item;

    private void Awake()
    {
        _textTimer = transform.Find("text_time").GetComponent<TMP_Text>();
        _btn = GetComponent<Button>();
        _item = GContext.container.Resolve<cfg.Tables>().TbItem;
        gameObject.SetActive(_rspd.IsPackActivated);
    }

    public void Start()
    {
        _textTimer.text = ConvertTools.ConvertTime2(_rspd.RemainingTime);
        // Started once in Start and disposed only when the component is destroyed, through
        // AddTo(this); each tick sets the button's visibility from IsPackActivated.
        Observable.Interval(TimeSpan.FromSeconds(1)).Subscribe(_ =>
        {
            _textTimer.text = ConvertTools.ConvertTime2(_rspd.RemainingTime);
            gameObject.SetActive(_rspd.IsPackActivated);
        }).AddTo(this);
        _btn.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowUI(UITypes.GiftRodSelectionPopupPanel);
        });
    }
}
