/*
 * Fills one row of a score-threshold reward list. Awake finds the child objects and three reward
 * slots. OnInit, the base class hook, compares the player's weightScore with the row's Count and
 * uses the result to choose the background, the title text, the done or normal marker and the
 * received look of each reward. The drop items come from the player item data, looked up by the
 * row's DropID.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
using cfg;

public class MapRewardItemGroup : PanelItemBase<MapRewardData>
{
    public GameObject bg_grey;
    public GameObject bg_normal;
    public TMP_Text text_title;
    public TMP_Text text_grade;
    public Transform reward_panel;
    public GameObject done;
    public GameObject current;
    public GameObject normal;
    public RewardItemNew[] rewardItems = new RewardItemNew[3];


    private void Awake()
    {
        bg_normal = this.transform.Find("bg_normal").gameObject;
        bg_grey = this.transform.Find("bg_grey").gameObject;
        text_title = this.transform.Find("text_title").GetComponent<TMP_Text>();
        text_grade = this.transform.Find("text_grade").GetComponent<TMP_Text>();
        reward_panel = this.transform.Find("reward_panel");
        done = this.transform.Find("done").gameObject;
        current = this.transform.Find("current").gameObject;
        normal = this.transform.Find("normal").gameObject;

        // Slots are found by the names reward1 to reward3 under reward_panel.
        for (int i = 0; i < 3; i++)
        {
            rewardItems[i] = reward_panel.Find("reward" + (i + 1).ToString()).GetComponent<RewardItemNew>();
        }
    }

    public override void OnInit()
    {
        // A row counts as reached when weightScore is at least Count. E.g. a score of 120 against
        // Count 100 gives the grey background, done marker and received slots; against Count 150
        // it gives the normal look.
        bg_grey.SetActive(GContext.container.Resolve<PlayerData>().weightScore >= data.data.Count);
        bg_normal.SetActive(GContext.container.Resolve<PlayerData>().weightScore < data.data.Count);
        text_title.text = GContext.container.Resolve<PlayerData>().weightScore >= data.data.Count ? "已经领取" : "未领取";
        text_grade.text = data.data.Count.ToString();

        var datas = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(data.data.DropID);

        // Drops fill the slots in order. With fewer than three drops the remaining slots are
        // hidden, and drops beyond the third are not shown.
        for (int i = 0; i < 3; i++)
        {
            if (i < datas.Count)
            {
                rewardItems[i].SetData(datas[i], true, false, false);
                rewardItems[i].SetReceived(GContext.container.Resolve<PlayerData>().weightScore >= data.data.Count);
            }
            else
            {
                rewardItems[i].gameObject.SetActive(false);
            }
        }
        done.SetActive(GContext.container.Resolve<PlayerData>().weightScore >= data.data.Count);
        normal.gameObject.SetActive(GContext.container.Resolve<PlayerData>().weightScore < data.data.Count);
        // The current marker is always hidden here.
        current.gameObject.SetActive(false);
    }
   
}

public class MapRewardData
{
    /// <summary>
    /// Table row that OnInit reads for Count and DropID.
    /// </summary>
    public FishMasteryReward data;
}
