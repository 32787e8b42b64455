/*
 * Shows a tooltip for one item, using one of four sub-views picked by item type. Callers await
 * Show, which fetches the panel from UIManager when isShowing is false, activates it and brings it
 * to the front. The caller then calls Init on the returned instance. Init fills the chosen
 * sub-view and stores it as content, and SetContent places it at the given point inside the panel.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using Cysharp.Threading.Tasks;

public class item_tips : MonoBehaviour
{
    private static item_tips _instance;

    /// <summary>
    /// Only OnDestroy writes this here, so ShowInit asks UIManager for the panel on every call and
    /// replaces the cached instance.
    /// </summary>
    static bool isShowing = false;

    private Button btn_close;
    private RectTransform content;
    public item_tips_fish_card item_fish_card;
    public item_tips_box item_box;
    public item_tips_box_2 item_box_2;
    public item_tips_item item_tips_item;

    public buff_tips buff_Tips;
    public buff_tips buff_target;

    public static async Task<item_tips> Show()
    {
        await ShowInit();
        if(_instance == null)
        {
            return null;
        }
        _instance.transform.SetAsLastSibling();
        return _instance;
    }

    static async Task ShowInit()
    {
        if (!isShowing)
        {
            var go = await UIManager.Instance.GetUIAsync(UITypes.item_tips);
            if (go != null)
            {
                _instance = go.GetComponent<item_tips>();
            }
        }
        _instance.gameObject.SetActive(true);
    }

    private void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    private void Start()
    {
        btn_close.onClick.AddListener(OnClickClose);
    }

    private void OnDestroy()
    {
        isShowing = false;
    }

    public void OnClickClose()
    {
        UIManager.Instance.HideUI(UITypes.item_tips);
    }

    public void Init(int clickInstanceID, Vector3 pos, Item item, double count)
    {
        buff_Tips.gameObject.SetActive(false);
        buff_target.gameObject.SetActive(false);
        
        // The active flags use the same type tests as the branches below, so exactly one sub-view
        // is visible. In the else branch that sub-view is item_tips_item. Both buff tips stay
        // hidden.
        item_fish_card.gameObject.SetActive(item.Type == 5);
        item_box.gameObject.SetActive((item.Type == 9 && item.SubType == 2));
        item_box_2.gameObject.SetActive((item.Type == 9 && item.SubType == 1));
        item_tips_item.gameObject.SetActive(false);
        if (item.Type == 5)//鱼卡
        {
            item_fish_card.Init(item);
            content = item_fish_card.transform as RectTransform;
        }
        else if (item.Type == 9 && item.SubType == 2)
        {
            item_box.Show(item, count);
            content = item_box.transform as RectTransform;
        }
        else if (item.Type == 9 && item.SubType == 1)
        {
            item_box_2.Show(item, count);
            content = item_box_2.transform as RectTransform;
        }
        else
        {
            item_tips_item.gameObject.SetActive(true);
            item_tips_item.Init(item, count);
            content = item_tips_item.transform as RectTransform;
        }
        // This must come after the branch, because SetContent positions whichever sub-view was
        // stored in content.
        SetContent(pos);
    }

    public void SetContent(Vector3 pos)
    {
        content.position = pos;
        var RectTransform_Content = transform.GetComponent<RectTransform>();
        var localPos = content.transform.localPosition;
        // The tooltip is always centred horizontally; only its vertical position follows pos.
        localPos.x = 0;
        var hight = RectTransform_Content.rect.height / 2;
        // Example with a panel 1920 high (hight 960) and content 400 high: local y -1000 is raised
        // to -960. Local y 300 is above 960 - 800 = 160, so it becomes 300 - 400 = -100 and the
        // box drops below the point. Local y 0 is left alone.
        if (localPos.y < -hight)
        {
            localPos.y = -hight;
        }
        else if (localPos.y > hight - 2* content.rect.height)
        {
            localPos.y = localPos.y - content.rect.height;
        }
        content.transform.localPosition = localPos;
    }
}
