/*
 * Reveals a list of reward items in rows cloned from a hidden template row, pausing 0.1 seconds
 * between items unless skipping has been requested. InitRestore and InitAsync only pick the title
 * text and then run Init, which fills each row, publishes a ResAddEvent for each item and finally
 * swaps the skip button for the close button. OnClick counts skip presses, and OnClose destroys
 * the cloned rows and publishes a ShowData event of type Destroy.
 */
using cfg;
using DG.Tweening;
using game;
using GameCore;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using asap.core;
public class RewardNormal : MonoBehaviour
{
    [SerializeField] private Transform tran_rewardParent = null;
    [SerializeField] private GameObject go_row = null;
    [SerializeField] private PanelScroll ps = null;
    [SerializeField] private TMPro.TMP_Text text_title = null;
    [SerializeField] private Button btn_close = null;
    [SerializeField] private Button btn_skip = null;
    public bool IsShow;
    private int childCount;//每行child数量
    /// <summary>
    /// Skip presses since the last Init; the second press sets jump, and later presses change
    /// nothing.
    /// </summary>
    private int clickCount = 0;
    private bool jump = false;
    /// <summary>
    /// Clones made by Init, kept so OnClose can destroy them; the template row itself is never
    /// added.
    /// </summary>
    private List<GameObject> rows = new List<GameObject>();
    private void Init()
    {
        tran_rewardParent = transform.Find("ScrollView/Viewport/Content").GetComponent<Transform>();
        go_row = transform.Find("ScrollView/Viewport/Content/item").gameObject;
        ps = transform.Find("ScrollView").GetComponent<PanelScroll>();
        btn_close = transform.Find("receive/btn_play/btn_green").GetComponent<Button>();
        btn_skip = transform.Find("btn_skip").GetComponent<Button>();
    }
    void Awake()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_skip.onClick.AddListener(OnClick);
        go_row.SetActive(false);
        // Read from the template, so every clone has the same number of slots.
        childCount = go_row.transform.childCount;
    }

    public void InitRestore(List<ItemData> dropItems)
    {
        text_title.text = LocalizationMgr.GetText("UI_RewardPopupPanel_9");
        Init(dropItems);
    }
    public void InitAsync(List<ItemData> dropItems)
    {
        text_title.text = LocalizationMgr.GetText("UI_FishingRewardPanel_101002");
        Init(dropItems);
    }
    /// <summary>
    /// Rows hold childCount items each: with 7 items and 3 slots, thisIndex is 7, 4 then 1, so two
    /// full rows are built and the third shows only its first slot.
    /// </summary>
    public async void Init(List<ItemData> dropItems)
    {
        clickCount = 0;
        jump = false;
        IsShow = true;
        gameObject.SetActive(true);
        btn_skip.gameObject.SetActive(true);
        btn_close.gameObject.SetActive(false);
        int index = 0;
        while (index < dropItems.Count)
        {
            GameObject row = GameObject.Instantiate(go_row, tran_rewardParent);
            row.SetActive(true);
            rows.Add(row.gameObject);
            // Items still left to show from this row onward; slots at or past this count stay
            // hidden.
            int thisIndex = dropItems.Count - index;
            int i;
            for (i = 0; i < childCount; i++)
            {
                row.transform.GetChild(i).gameObject.SetActive((i < thisIndex));
                row.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
            }
            // Waits a frame after adding the row before setting the scroll position to 0.
            await Awaiters.NextFrame;
            ps.verticalNormalizedPosition = 0;
            for (i = 0; i < childCount; i++)
            {
                if (i >= thisIndex)
                {
                    break;
                }
                ItemData dropItem = dropItems[index + i];
                row.transform.GetChild(i).gameObject.SetActive(true);
                RewardItemNew item = row.transform.GetChild(i).GetChild(0).GetComponent<RewardItemNew>();
                item.SetRewardPopupData(dropItem, true);
                item.gameObject.SetActive(true);
                item.PlayOpen(false);
                var itemCfg = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(dropItem.id);
                // Published for every item, even when the waits are skipped.
                GContext.Publish(new ResAddEvent(itemCfg.ID, itemCfg.Type, itemCfg.SubType));
                // Skipping only drops the 0.1 second pause; the item is still filled and its open
                // animation started.
                if (jump)
                {
                    continue;
                }
                await new WaitForSeconds(0.1f);
            }
            index += childCount;
        }
        await Awaiters.NextFrame;
        ps.verticalNormalizedPosition = 0;
        btn_skip.gameObject.SetActive(false);
        btn_close.gameObject.SetActive(true);
    }

    void OnClick()
    {
        if (IsShow)
        {
            clickCount++;
            if (clickCount == 2)
            {
                jump = true;
            }
        }
    }

    void OnClose()
    {
        rows.ForEach(x =>
        {
            Destroy(x.gameObject);
        });
        rows.Clear();
        IsShow = false;

        GContext.Publish(new ShowData(RewardType.Destroy));
    }
}
