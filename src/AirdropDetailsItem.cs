/*
 * Holds the references of one airdrop details page: an icon, a title text and four reward slots.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AirdropDetailsItem : MonoBehaviour
{
    public Image icon;
    public TMP_Text text_title;
    public List<RewardItemNew> rewardItems;
    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, filling the fields
    /// from fixed child paths so they are saved with the object.
    /// </summary>
    private void Reset()
    {
        icon = transform.Find("icon").GetComponent<Image>();
        text_title = transform.Find("bg_bet/text_title").GetComponent<TMP_Text>();
        rewardItems = new List<RewardItemNew>() { transform.Find("reward/reward1").GetComponent<RewardItemNew>(),
                                                  transform.Find("reward/reward2").GetComponent<RewardItemNew>(),
                                                  transform.Find("reward/reward3").GetComponent<RewardItemNew>(),
                                                  transform.Find("reward/reward4").GetComponent<RewardItemNew>(),
                                                  };
    }
}
