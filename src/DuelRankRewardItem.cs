using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One trophy tier of the fishing duel season list: rank icon and name, the tier's lower bound,
/// its rewards, the passed / current / next backgrounds and the progress bar through the tier.
/// </summary>
public class DuelRankRewardItem : MonoBehaviour
{
    public Image icon_rank;
    public TMP_Text text_rank;
    public TMP_Text text_point;
    public List<RewardItemNew> rewardItems;
    public GameObject bg_gray;
    public GameObject bg_normal;
    public GameObject bg_next;
    public GameObject bar_root;
    public Image bar;

    /// <summary>
    /// Child paths must exist in the prefab; a missing one throws here.
    /// </summary>
    void Awake()
    {
        icon_rank = transform.Find("icon_rank").GetComponent<Image>();
        text_rank = transform.Find("text_rank").GetComponent<TMP_Text>();
        text_point = transform.Find("text_point").GetComponent<TMP_Text>();
        rewardItems = new List<RewardItemNew>(transform.Find("reward").GetComponentsInChildren<RewardItemNew>(true));
        bg_gray = transform.Find("bg_gray").gameObject;
        bg_normal = transform.Find("bg_normal").gameObject;
        bg_next = transform.Find("bg_next").gameObject;
        bar_root = transform.Find("bg_bar").gameObject;
        bar = transform.Find("bg_bar/bar").GetComponent<Image>();
    }
}
