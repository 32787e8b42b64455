/*
 * Shows up to four reward choices for one gift pack slot, lets the player pick one through a
 * toggle group, and publishes the chosen index. The caller creates this panel, then calls Init
 * once with the choices, the index chosen earlier (or -1) and an event aggregator. Confirm sends
 * EventSelectionPackItemConfirm through that aggregator and destroys the panel. Without a pick,
 * the gray button only shows a toast.
 */
using asap.core;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;

public class GiftSelectionPackCustomizePanel : MonoBehaviour
{
    private GameObject[] _items;
    private int _rewardSelectIdx = -1;
    private Button _btnClose, _btnConfirm, _btnConfirmGray;
    private Animator _aniConfirm;
    private ToggleGroup _tglItem;
    private IEventAggregator _eventAggregator;

    /// <summary>
    /// Init must be called once per panel: it finds the widgets and adds every listener. The first
    /// four entries of items fill Item1 to Item4. Any extra entries are ignored, and unused item
    /// nodes are hidden.
    /// </summary>
    public void Init(ItemData[] items, int selected, IEventAggregator ea)
    {
        _items = new GameObject[4];
        for (int i = 0; i < 4; ++i)
        {
            _items[i] = transform.Find($"root/Content_item/Item{i + 1}").gameObject;
        }
        _btnClose = transform.Find("btn_close").GetComponent<Button>();
        _btnConfirm = transform.Find("root/btn_confrim/btn_green").GetComponent<Button>();
        _aniConfirm = transform.Find("root/btn_confrim/btn_green").GetComponent<Animator>();
        _btnConfirmGray = transform.Find("root/btn_confrim_gray/btn_green").GetComponent<Button>();
        _tglItem = transform.Find("root/Content_item").GetComponent<ToggleGroup>();

        _btnClose.onClick.AddListener(() => GameCore.UIManager.Instance.DestroyUI(UITypes.GiftSelectPackCustomizePanel));

        for (int i = 0; i < 4; ++i)
        {
            var idx = i;

            _items[i] = transform.Find($"root/Content_item/Item{i + 1}").gameObject;
            _items[i].transform.Find("btn_cherk/Ani_Container/Checkmark").gameObject.SetActive(false);
            var tgl = _items[i].GetComponent<Toggle>();
            // Runs on both on and off changes. It stores this item's index, shows the checkmark to
            // match isOn and enables the real confirm button.
            tgl.onValueChanged.AddListener((isOn) =>
            {
                _rewardSelectIdx = idx;
                _items[idx].transform.Find("btn_cherk/Ani_Container/Checkmark").gameObject.SetActive(isOn);
                _btnConfirm.gameObject.SetActive(true);
                _btnConfirmGray.gameObject.SetActive(false);
            });
        }
        // Lets the group have no toggle on, which is the state when selected is -1.
        _tglItem.allowSwitchOff = true;
        _eventAggregator = ea;
        for (int i = 0; i < 4; ++i)
        {
            if (i >= items.Length)
            {
                _items[i].SetActive(false);
                continue;
            }
            _items[i].transform.Find("btn_green/reward_1").gameObject.GetComponent<RewardItemNew>().SetData(items[i], true);
            // The listeners are already attached, so this assignment can fire them for the item
            // whose value changes.
            _items[i].GetComponent<Toggle>().isOn = (i == selected);
            _items[i].transform.Find("btn_cherk/Ani_Container/Checkmark").gameObject.SetActive(i == selected);
        }
        _btnConfirm.onClick.AddListener(OnClickConfirm);
        _btnConfirmGray.onClick.AddListener(() => ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_79")));
        // Runs after the isOn assignments, so this button state replaces whatever the listeners
        // set while toggles were assigned.
        if (selected != -1)
        {
            _rewardSelectIdx = selected;
            _btnConfirm.gameObject.SetActive(true);
            _btnConfirmGray.gameObject.SetActive(false);
        }
        else
        {
            _btnConfirm.gameObject.SetActive(false);
            _btnConfirmGray.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends the last recorded index, which the pack panel uses as an index into the same drop
    /// list.
    /// </summary>
    private void OnClickConfirm()
    {
        _eventAggregator.Publish<EventSelectionPackItemConfirm>(new EventSelectionPackItemConfirm(_rewardSelectIdx));
        UIManager.Instance.DestroyUI(UITypes.GiftSelectPackCustomizePanel);
    }
}
