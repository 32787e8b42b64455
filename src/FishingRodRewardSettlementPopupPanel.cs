/*
 * Settlement popup that shows a rod level-up, with the old and new level and the old and new point
 * bonus. Each OnEnable walks TbRodLevelupStats against the player's total rod score, as the reward
 * popup does, to find how many thresholds are reached and their summed bonus. The close button
 * destroys this UI rather than hiding it.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FishingRodRewardSettlementPopupPanel : MonoBehaviour
{
    private TMP_Text level_text_num_before;
    private TMP_Text level_text_num_after;
    private TMP_Text text_num_before;
    private TMP_Text text_num_after;
    private Button btn_close;
    private void Awake()
    {
        level_text_num_before = transform.Find("root/bg_title/leve_change/text_num_before").GetComponent<TMP_Text>();
        level_text_num_after = transform.Find("root/bg_title/leve_change/text_num_after").GetComponent<TMP_Text>();
        text_num_before = transform.Find("root/bg_info/change/text_num_before").GetComponent<TMP_Text>();
        text_num_after = transform.Find("root/bg_info/change/text_num_after").GetComponent<TMP_Text>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    void Start()
    {
        btn_close.onClick.AddListener(() => {
            UIManager.Instance.DestroyUI(UITypes.FishingRodRewardSettlementPopupPanel); });
    }

    /// <summary>
    /// This assumes the new level is fully reached. The before bonus removes
    /// dataList[num - 1].PointBonus, the bonus of the level just reached.
    /// </summary>
    private void OnEnable()
    {
        var score = GContext.container.Resolve<PlayerFishData>().GetRodAllScore();
        var dataList = GContext.container.Resolve<Tables>().TbRodLevelupStats.DataList;
        var maxNum = dataList.Count;
        var num = maxNum;
        float curPointBonus = 0f;
        for (var i = 0; i < maxNum; i++)
        {
            if (score < dataList[i].Count)
            {
                num = i;
                break;
            }
            curPointBonus = curPointBonus + dataList[i].PointBonus;
        }

        // num counts the thresholds reached, so dataList[num - 1] is the last row passed. Example:
        // with bonuses 0.01 and 0.02 passed, curPointBonus is 0.03, the before text shows 0.01 and
        // the after text shows 0.03.
        text_num_before.text = (curPointBonus- dataList[num - 1].PointBonus).ToPercentageString();
        text_num_after.text = curPointBonus.ToPercentageString();
        // The new level is num and the level before it is num - 1.
        level_text_num_before.text = (num-1).ToString();
        level_text_num_after.text = num.ToString();
    }
}
