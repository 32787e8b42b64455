/*
 * Shows one reward slot of the selection pack in one of two states: an empty button, or the chosen
 * reward item with a button to change it. Awake must run before either SetState overload is
 * called.
 */
using asap.core;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class GiftSelectionPackSlot : MonoBehaviour
{
    private Button _btnEmpty, _btnReward, _btnSelect;
    private RewardItemNew _reward;
    
    private void Awake()
    {
        _btnEmpty = transform.Find($"empty").GetComponent<Button>();
        _btnReward = transform.Find($"reward_1").GetComponent<Button>();
        _btnSelect = transform.Find($"reward_1/btn_selection").GetComponent<Button>();
        _reward = transform.Find($"reward_1").GetComponent<RewardItemNew>();
    }
    
    public void SetState(ItemData item)
    {
        _btnEmpty.gameObject.SetActive(false);
        _btnReward.gameObject.SetActive(true);
        _reward.SetData(item, true);
    }

    /// <summary>
    /// The empty state. It hides the reward but leaves its last data in place.
    /// </summary>
    public void SetState()
    {
        _btnEmpty.gameObject.SetActive(true);
        _btnReward.gameObject.SetActive(false);
    }
}
