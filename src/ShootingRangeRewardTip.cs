/*
 * Reward tip that starts hidden and is only hidden again by its close button, not destroyed. Init
 * fills its reward slots from a list of items.
 */
using System.Collections.Generic;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShootingRangeRewardTip : MonoBehaviour
{
    [SerializeField] private GameObject rewardEmptyGo1;
    [SerializeField] private GameObject rewardEmptyGo2;
    [SerializeField] private GameObject[] rewardGos;
    [SerializeField] private RewardItemNew[] rewards;
    [SerializeField] private TMP_Text textTarget;
    [SerializeField] private TMP_Text textOwned;
    [SerializeField] private Button btnClose;
    [SerializeField] private GameObject tipGo;

    public void Awake()
    {
        btnClose.onClick.AddListener(() => { gameObject.SetActive(false); });
        gameObject.SetActive(false);
    }

    

    public void Init(List<ItemData> items)
    {
        // With one item, both empty placeholders show and only the first slot is used. An empty
        // list leaves every object as it was.
        if (items.Count == 1)
        {
            rewardEmptyGo1.SetActive(true);
            rewardEmptyGo2.SetActive(true);

            rewardGos[0].SetActive(true);
            for (int i = 1; i < rewardGos.Length; i++)
            {
                rewardGos[i].SetActive(false);
            }

            rewards[0].SetData(items[0]);
        }
        else if (items.Count > 1)
        {
            rewardEmptyGo1.SetActive(false);
            rewardEmptyGo2.SetActive(false);

            // For example, 3 items with 5 slots activate and fill slots 0 to 2 and hide slots 3
            // and 4. Items beyond the slot count are ignored.
            for (int i = 0; i < rewardGos.Length; i++)
            {
                rewardGos[i].SetActive(i < items.Count);
                if (i < items.Count)
                {
                    rewards[i].SetData(items[i], true, true);
                }
            }
        }
    }
}
