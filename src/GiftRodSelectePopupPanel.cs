/*
 * Lets the player choose one of three rods for the rod selection pack. Slot i shows entry i of the
 * pack's rod list, and its toggle starts on when that entry matches the saved rod ID. Confirm
 * stores the first toggled rod, publishes a GiftRodSelectEvent with it and destroys the panel. The
 * pack panel listens for that event to refresh its rewards.
 */
using System.Collections.Generic;

using TMPro;

using UniRx;

using UnityEngine;
using UnityEngine.UI;

using GameCore;

using asap.core;

public class GiftRodSelectePopupPanel : BasePanel
{
    private Button _btnClose;
    private Button _btnConfirm;

    private List<GiftRodSelectionSlot> _rods;

    private RodSelectionPackData _rspd;

    private void Awake()
    {
        _rspd = ContainerExtensions.Resolve<RodSelectionPackData>(GContext.container);

        _btnClose = transform.Find("btn_close").GetComponent<Button>();
        _btnConfirm = transform.Find("root/btn_confrim/btn_green").GetComponent<Button>();

        _rods = new List<GiftRodSelectionSlot>();
        for (int i = 0; i < 3; i++)
            _rods.Add(transform.Find($"root/Content/Item{i + 1}").GetComponent<GiftRodSelectionSlot>());
    }

    protected override void Start()
    {
        _btnClose.onClick.AddListener(ClosePanel);
        _btnConfirm.onClick.AddListener(OnClickConfirm);

        for (int i = 0; i < 3; i++)
        {
            _rods[i].InitializeSlot(_rspd.PackRodList[i], _rspd);
            // Only the slot matching the saved rod starts selected; if none matches, all toggles
            // start off.
            _rods[i].Toggle.isOn = _rspd.PackRodList[i] == _rspd.RodID;
        }

        base.Start();
    }

    private void ClosePanel() => UIManager.Instance.DestroyUI(UITypes.GiftRodSelectePopupPanel);

    private void OnClickConfirm()
    {
        // If no toggle is on, RodID keeps its old value, and that value is still published.
        for (int i = 0; i < 3; i++)
        {
            if (_rods[i].Toggle.isOn)
            {
                _rspd.RodID = _rspd.PackRodList[i];

                break;
            }
        }

        GContext.Publish(new GiftRodSelectEvent(_rspd.RodID));

        UIManager.Instance.DestroyUI(UITypes.GiftRodSelectePopupPanel);
    }
}
