/*
 * Drives one row of the daily task list. Awake finds the child widgets by path, so it must run
 * before SetData. SetData(index) reads the task id from TaskData, the reward from the VIP weekly
 * drop list, and the text and goal from the task table. RefreshPanel then shows one of three state
 * views. Clicking the finish notice asks TaskData to grant the reward, and the popup later awaits
 * ShowReward to animate the reward and switch the row to its finished view.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using cfg;
using UnityEngine.Events;
using asap.core;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

public class DailyTaskItem : MonoBehaviour
{
    TMP_Text text_task_finish_notice;
    TMP_Text text_task_normal;
    TMP_Text text_task_finish;

    TMP_Text text_progress;
    Image bar;
    RewardItemNew rewardItemNew;
    Image p_icon_item;
    public Transform icon_done;

    Button but_finish_notice;
    Button but_go;
    ItemData itemData;

    GameObject normal;
    GameObject finish;
    int index;
    int id;
    int requiredCount;
    string type;

    void Awake()
    {
        but_finish_notice = transform.Find("finish_notice").GetComponent<Button>();
        normal = transform.Find("normal").gameObject;
        finish = transform.Find("finish").gameObject;

        text_task_finish_notice  = transform.Find("finish_notice/text_task").GetComponent<TMP_Text>();
        text_task_normal = transform.Find("normal/text_task").GetComponent<TMP_Text>();
        text_task_finish = transform.Find("finish/text_task").GetComponent<TMP_Text>();

        text_progress = transform.Find("normal/bg_bar/text_progress").GetComponent<TMP_Text>();
        bar = transform.Find("normal/bg_bar/bar").GetComponent<Image>();
        rewardItemNew = transform.Find("reward").GetComponent<RewardItemNew>();
        p_icon_item = transform.Find("p_icon_item/icon_item/btn_green/p_icon_item").GetComponent<Image>();

        but_go = transform.Find("p_icon_item/icon_item/btn_green").GetComponent<Button>();
        icon_done = transform.Find("icon_done");

    }
    /// <summary>
    /// The claim listener is added once here, so calling SetData again does not add more handlers.
    /// </summary>
    public void Start()
    {

        but_finish_notice.onClick.AddListener(OnClickFinishNotice);
    }


    public void SetData(int index)
    {
        this.index = index;
        // The same index picks the task id and the drop list entry at that position. The popup
        // reads weekly milestone rewards from entry 3 onward, which leaves entries 0 to 2 for the
        // three rows.
        id = GContext.container.Resolve<TaskData>().TaskList[index];

        itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(GContext.container.Resolve<PlayerData>().curVipData.WeeklyTaskDropList[index]);
        rewardItemNew.SetData(itemData);

        var cfgInfo = GContext.container.Resolve<Tables>().TbTask.GetOrDefault(id);
        GContext.container.Resolve<IUIService>().SetImageSprite(p_icon_item, cfgInfo.Icon,BasePanel.PanelName);

        text_task_finish_notice.text = text_task_normal.text = LocalizationMgr.GetText(cfgInfo.Desc_l10n_key);
        text_task_finish.text = text_task_finish_notice.text;

        // The first config parameter is the goal count. int.Parse throws if that text is not an
        // integer.
        requiredCount = int.Parse(cfgInfo.Param[0]);
        type = cfgInfo.Type.ToString();

        RefreshPanel();
    }

    /// <summary>
    /// Awaits the reward's close animation, switches to the finished view, then awaits the particle
    /// attraction. The popup's QuestRewardEvent coroutine waits on this whole sequence.
    /// </summary>
    public async Task ShowReward()
    {
        await rewardItemNew.PlayClose();
        OnGetReward();

        await rewardItemNew.ParticleAttractor();
    }

    private void RefreshPanel()
    {
        var taskDataItem = GContext.container.Resolve<TaskData>().TaskDic[id];

        // State 0 shows the progress view, 1 shows the claim button, and 2 shows the finished
        // view. The reward icon is hidden only in state 2.
        normal.SetActive(taskDataItem.state == 0);
        but_finish_notice.gameObject.SetActive(taskDataItem.state == 1);
        finish.SetActive(taskDataItem.state == 2);
        rewardItemNew.gameObject.SetActive(taskDataItem.state != 2);

        if (taskDataItem.state == 0)
        {
            text_progress.text = taskDataItem.count.ToString() + "/" + requiredCount.ToString();
            // The float casts avoid integer division. For example, a count of 3 with a goal of 5
            // shows "3/5" and a fill of 0.6, where integer division would give 0.
            bar.fillAmount = (float)taskDataItem.count / (float)requiredCount;
        }
    }

    void OnGetReward()
    {
        // Sets the state-2 layout directly, without reading TaskData again, so the view can change
        // before the data refresh.
        normal.SetActive(false);
        but_finish_notice.gameObject.SetActive(false);
        finish.SetActive(true);
    }

    private void OnClickFinishNotice()
    {
        if (GContext.container.Resolve<TaskData>().GetDailyTaskReward(id, index, type))
        {
            // When TaskData accepts the claim, the Button component is disabled so further clicks
            // do nothing. The GameObject stays visible until OnGetReward hides it.
            but_finish_notice.enabled = false;
        }
    }


}
