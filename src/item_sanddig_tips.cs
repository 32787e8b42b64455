/*
 * Pops up a tooltip near a tapped point that lists the items of a drop ID. Show opens the panel
 * through UIManager and calls SetData. SetData fills the reward slots first and positions the box
 * second, because the horizontal clamp in SetPos depends on the item count that SetItem records.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using cfg;
using System;
using System.Linq;
using Cysharp.Threading.Tasks;

/// <summary>
/// 挖沙道具提示
/// </summary>
public class item_sanddig_tips : MonoBehaviour
{
    private Button btn_close;
    private RectTransform content;
    private Transform arrow;

    /// <summary>
    /// These are parallel arrays: rewardItemNews[i] draws the item and rewardItemGo[i] is the
    /// object that gets toggled. The loop in SetItem walks rewardItemNews.Length, so rewardItemGo
    /// needs at least as many entries.
    /// </summary>
    public RewardItemNew[] rewardItemNews;
    public GameObject[] rewardItemGo;

    public static async void Show(Vector3 pos, int dropID)
    {
        var go = await UIManager.Instance.ShowUI(UITypes.item_sanddig_tips);
        if (go != null)
        {
            go.GetComponent<item_sanddig_tips>().SetData(pos, dropID);
        }
    }

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        content = transform.Find("tips").GetComponent<RectTransform>();
        arrow = transform.Find("tips/bg/arrow");
    }

    private void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
    }

    public void OnClickClose()
    {
        UIManager.Instance.DestroyUI(UITypes.item_sanddig_tips, 0);
    }

    /// <summary>
    /// SetItem writes this and SetPos reads it to size the clamp.
    /// </summary>
    int rewardCount = 4;

    private void SetItem(int dropID)
    {
        content.gameObject.SetActive(true);
        var resultItems = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropId(dropID, -1);
        rewardCount = resultItems.Count;
        for (int i = 0; i < rewardItemNews.Length; i++)
        {
            if (i < resultItems.Count)
            {
                rewardItemNews[i].SetData(resultItems[i], true, false, false);
                rewardItemGo[i].SetActive(true);
            }
            else
            {
                rewardItemGo[i].SetActive(false);
            }
        }
    }

    private void SetPos(Vector3 pos)
    {
        content.position = pos;
        // This is half of the free width left after 210 per item plus 80. Example: a panel 1080
        // wide with 3 items gives (1080 - 630 - 80) / 2 = 185, so local x is clamped to -185..185.
        var maxX = (transform.GetComponent<RectTransform>().rect.width - (210 * rewardCount) - 80f) / 2;
        var localPos = content.transform.localPosition;
        if (localPos.x > maxX)
        {
            localPos.x = maxX;
        }
        else if (localPos.x < -maxX)
        {
            localPos.x = -maxX;
        }
        content.transform.localPosition = localPos;
        // Only the arrow keeps the raw x, so it still points at the tapped spot after the box has
        // been shifted.
        arrow.position = new Vector3(pos.x, arrow.position.y);
    }

    public void SetData(Vector3 pos, int dropID)
    {
        SetItem(dropID);
        SetPos(pos);
    }
}
