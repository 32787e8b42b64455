/*
 * Reveals a list of reward items row by row in a scroll panel, with each row cloned from a hidden
 * template that has one child per item. InitAsync fills a RewardItemNew for each item, plays its
 * open effect and publishes a ResAddEvent from the item's table entry. It then waits
 * RewardPopSpeed, unless two taps on the skip button have set jump. When every row is filled, the
 * skip button is swapped for the close button, and OnClose destroys the rows and publishes a
 * ShowData with RewardType.Destroy.
 */
using System.Collections.Generic;
using asap.core;
using DG.Tweening;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;


public class RewardFishBox : MonoBehaviour
{
    [SerializeField] Transform tran_rewardParent;
    [SerializeField] GameObject go_row;
    [SerializeField] PanelScroll ps;

    [SerializeField] Button btn_close;
    [SerializeField] Button btn_skip;

    public float RewardPopSpeed = 0.1f;

    void Init()
    {
        tran_rewardParent = transform.Find("ScrollView/Viewport/Content").GetComponent<Transform>();
        go_row = transform.Find("ScrollView/Viewport/Content/item").gameObject;
        ps = transform.Find("ScrollView").GetComponent<PanelScroll>();
        btn_close = transform.Find("receive/btn_play/btn_green").GetComponent<Button>();
        btn_skip = transform.Find("btn_skip").GetComponent<Button>();
    }

    /// <summary>
    /// Relies on the serialized fields being assigned, because it wires the buttons and reads the
    /// template's child count before anything else runs.
    /// </summary>
    private void Awake()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_skip.onClick.AddListener(OnClick);
        go_row.SetActive(false);
        childCount = go_row.transform.childCount;
    }

    /// <summary>
    /// Declared async void, so callers cannot await it or see when it finishes; the close button
    /// appearing marks the end.
    /// </summary>
    public async void InitAsync(List<ItemData> dropItems)
    {
        clickCount = 0;
        jump = false;
        IsShow = true;
        gameObject.SetActive(true);
        btn_skip.gameObject.SetActive(true);
        btn_close.gameObject.SetActive(false);
        //展示多行信息
        for (int i = 0; i < dropItems.Count; i += childCount)
        {
            // 实例化预制件
            GameObject instance = Instantiate(go_row, tran_rewardParent);
            instance.SetActive(true);
            rows.Add(instance.gameObject);

            // Items left from this row onwards. A short last row hides the children past that
            // count; for example, 5 items in rows of 4 leave one visible child in the second row.
            var count = dropItems.Count - i;
            for (int j = 0; j < childCount; j++)
            {
                instance.transform.GetChild(j).gameObject.SetActive(j < count);
                instance.transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
            }

            //强制拉到底
            await Awaiters.NextFrame;
            ps.DONormalizedPos(Vector2.zero, RewardPopSpeed);

            for (int j = 0; j < childCount; j++)
            {
                if (j < count)
                {
                    var item = dropItems[i + j];
                    instance.transform.GetChild(j).gameObject.SetActive(true);

                    var itemObj = instance.transform.GetChild(j).GetChild(0).GetComponent<RewardItemNew>();
                    itemObj.SetRewardPopupData(item);
                    itemObj.gameObject.SetActive(true);
                    itemObj.PlayOpen();
                    // The item is looked up by id so that its ID, Type and SubType can be
                    // published.
                    var itemdata = GContext.Resolve<cfg.Tables>().TbItem.GetOrDefault(item.id);

                    GContext.Publish(new ResAddEvent(itemdata.ID, itemdata.Type, itemdata.SubType));

                    if (!jump)
                    {
                        await new WaitForSeconds(RewardPopSpeed);
                    }
                }
            }
        }

        // 强制拉到底
        await Awaiters.NextFrame;
        ps.DONormalizedPos(Vector2.zero, RewardPopSpeed);
        // Once all items are shown, the skip button gives way to the close button.
        btn_skip.gameObject.SetActive(false);
        btn_close.gameObject.SetActive(true);
    }

    public bool IsShow;
    private int childCount; //已多行信息展示的方式，
    private int clickCount = 0;
    private bool jump = false; //跳过
    private void OnClick()
    {
        if (IsShow)
        {
            clickCount++;
            // Only the second tap sets jump, and once OnClose clears IsShow, taps stop counting.
            if (clickCount == 2)
            {
                jump = true;
            }
        }
    }

    private void OnClose()
    {
        //销毁多行信息展示容器
        rows.ForEach((x) => { Destroy(x.gameObject); });
        rows.Clear();
        IsShow = false;

        GContext.Publish(new ShowData(RewardType.Destroy, 0, ""));
    }

    private List<GameObject> rows = new List<GameObject>();
}
