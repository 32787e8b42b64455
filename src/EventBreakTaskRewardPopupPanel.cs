/*
 * Popup that shows a task's reward item and highlights the gem banner of the tunnel it came from.
 * Claiming closes the popup through the UI manager first, then runs the optional callback given to
 * Init.
 */
using cfg;
using GameCore;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventBreakTaskRewardPopupPanel : MonoBehaviour
{
    [SerializeField] RewardItemNew reward;
    [SerializeField] GameObject[] gemBanners;

    [SerializeField] Button btnClaim;

    Action _action;
    
    public void Init(ItemData rewardItem, int tunnelIdx, Action claimMark = null)
    {
        reward.SetData(rewardItem);

        // Only the banner at tunnelIdx is shown; an index outside the array hides them all.
        for (int i = 0; i < gemBanners.Length; i++)
            gemBanners[i].SetActive(i == tunnelIdx);

        btnClaim.onClick.AddListener(OnClaim);
        _action = claimMark;
    }

    void OnClaim()
    {
        UIManager.Instance.DestroyUI(UITypes.EventBreakRewardPopupPanel);
        _action?.Invoke();
    }
}
