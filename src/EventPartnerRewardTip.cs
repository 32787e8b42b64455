/*
 * Shows a reward tip with one icon per item slot, the owned and target scores, and a position
 * taken from a button. Awake hides the tip and wires its close button to destroy the tip UI. Init
 * fills the tip and shows it.
 */
using System.Collections.Generic;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventPartnerRewardTip : MonoBehaviour
{
    [SerializeField] 
    private GameObject rewardEmptyGo1;
    
    [SerializeField] 
    private GameObject rewardEmptyGo2;
    
    [SerializeField] 
    private GameObject[] rewardGos;
    
    [SerializeField] 
    private RewardItemNew[] rewards;
    
    [SerializeField] 
    private TMP_Text textTarget;
    
    [SerializeField] 
    private TMP_Text textOwned;

    [SerializeField] 
    private Button btnClose;

    [SerializeField]
    private GameObject tipGo;

    public void Awake()
    {
        tipGo.SetActive(false);
        btnClose.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(UITypes.EventPartnerTip);
        });
    }

    public void Init(List<ItemData> items, int score = 0, int targetScore = 0, Transform btnTransform = null)
    {
        // A single reward also shows both placeholder objects beside slot 0. With no items, the
        // slots keep whatever they showed before.
        if (items.Count == 1)
        {
            rewardEmptyGo1.SetActive(true);
            rewardEmptyGo2.SetActive(true);
            rewardGos[0].SetActive(true);
            
            for (var i = 1; i < rewardGos.Length; i++)
            {
                rewardGos[i].SetActive(false);
            }
            
            rewards[0].SetData(items[0], true, false, false);
        }
        else if (items.Count > 1)
        {
            rewardEmptyGo1.SetActive(false);
            rewardEmptyGo2.SetActive(false);
            
            // Example: 3 items and 4 slots show slots 0–2 and hide slot 3; items beyond the slot
            // count are not shown.
            for (var i = 0; i < rewardGos.Length; i++)
            {
                rewardGos[i].SetActive(i < items.Count);

                if (i < items.Count)
                {
                    rewards[i].SetData(items[i], true, false, false);
                }
            }
        }

        // Unity's object bool test skips labels not assigned in the prefab.
        if (textOwned)
        {
            textOwned.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", score);
        }

        if (textTarget)
        {
            textTarget.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_16", targetScore);
        }

        if (btnTransform)
        {
            tipGo.transform.position = btnTransform.position;
        }
        
        tipGo.SetActive(true);
    }
}
