/*
 * Drives one map button in the fish-card map picker. SetData resets the slot, subscribes to
 * SChangeFishCardMapEvent and wires the button according to the player's level against the
 * required level. An unlocked slot that is not selecting publishes the event with its map when
 * clicked. Any slot whose map id matches, or that is currently selecting, toggles its marker when
 * the event arrives, so one publish turns the new slot on and the previously selecting slot off. A
 * locked slot shows the required level and a toast on click.
 */
using System;
using UniRx;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using asap.core;
using cfg;
using GameCore;

public class FishCardMapSelectSlot : MonoBehaviour
{
    [SerializeField] private GameObject go_selecting;
    [SerializeField] private GameObject go_lock;
    [SerializeField] private Image img_bg;
    [SerializeField] private TMP_Text txt_levelRequired;
    [SerializeField] private TMP_Text txt_mapSelectedName;
    [SerializeField] private TMP_Text txt_mapName;
    [SerializeField] private Button btn_Select;
    
    private CompositeDisposable disposables = new();
    private MapData _mapData;
    private bool _isSelecting;

    public void SetData(MapData mapData, int requiredLevel)
    {
        _isSelecting = false;
        // Clearing first drops handlers from an earlier SetData on this slot before new ones are
        // added.
        disposables.Clear();
        _mapData = mapData;
        gameObject.SetActive(true);
        
        // The filter reads _mapData and _isSelecting when each event is delivered, not when the
        // subscription is made.
        GContext.OnEvent<FishCardShopSlot.SChangeFishCardMapEvent>()
                      .Where(x=>x.MapData.ID == _mapData.ID || _isSelecting)
                      .Subscribe(OnMapSelected)
                      .AddTo(disposables);
        
        txt_mapName.text = LocalizationMgr.GetText(mapData.Name_l10n_key);
        txt_mapSelectedName.text = LocalizationMgr.GetText(mapData.Name_l10n_key);
        GContext.container.Resolve<IUIService>().SetImageSprite(img_bg, mapData.Bg);
        
        // Check lock status
        if (GContext.container.Resolve<PlayerData>().lv >= requiredLevel)
        {
            go_lock.SetActive(false);
            btn_Select.OnClickAsObservable()
                      .Where(_=>!_isSelecting)
                      .Subscribe(_=>OnSelectMap())
                      .AddTo(disposables);
        }
        else
        {
            go_lock.SetActive(true);
            txt_levelRequired.text = requiredLevel.ToString();
            // This subscription is added to disposables, so OnDisable ends it.
            btn_Select.OnClickAsObservable().Subscribe(_=>OnMapLock()).AddTo(disposables);
        }
    }

    /// <summary>
    /// Acts as a toggle: a selecting slot switches off and hides its marker, and any other slot
    /// that passes the filter switches on.
    /// </summary>
    private void OnMapSelected(FishCardShopSlot.SChangeFishCardMapEvent data)
    {
        if (_isSelecting)
        {
            _isSelecting = false;
            go_selecting.SetActive(false);
            return;
        }
        _isSelecting = true;
        go_selecting.SetActive(true);
    }

    private void OnSelectMap()
    {
        // IsConfirm is left false here, so FishCardShopSlot's handler, which needs IsConfirm,
        // ignores this publish.
        GContext.Publish(new FishCardShopSlot.SChangeFishCardMapEvent()
        {
            MapData = _mapData
        });
    }

    private void OnMapLock()
    {
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_63"));
    }

    private void OnDisable()
    {
        // Clearing ends the current subscriptions but keeps the CompositeDisposable usable, so
        // subscriptions from a later SetData on this slot stay active.
        disposables.Clear();
    }
}
