/*
 * Shows a preview of the daily gift's rewards and offers to open the app's notification settings.
 * Awake finds the child buttons by path and resolves the config tables. Start wires the buttons
 * and fills the reward slots from player data. Every button closes the panel, and declining also
 * stores a PlayerPrefs flag.
 */
using asap.core;
using GameCore;
using Unity.Notifications;
using UnityEngine;
using UnityEngine.UI;

public class GiftNoticePanel:MonoBehaviour
{
    private Button btn_close;
    private Button btn_mask;
    private Button btn_watch1;
    private Button btn_watch2;

    public RewardItemNew[] rewardItemNews;

    private cfg.Tables _tables;

    private void Awake()
    {
        _tables = GContext.container.Resolve<cfg.Tables>();
        // These child paths must match the prefab hierarchy, or GetComponent is called on a
        // missing object.
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        btn_watch1 = transform.Find("root/btn_watch1/btn_green").GetComponent<Button>();
        btn_watch2 = transform.Find("root/btn_watch2/btn_green").GetComponent<Button>();
    }
    private void Start()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_mask.onClick.AddListener(OnClose);
        btn_watch1.onClick.AddListener(OnClickNO);
        btn_watch2.onClick.AddListener(OnClickYES);
        var dropID = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftDisplay;
        // The daily gift item's RedirectID is the drop id whose items fill the slots.
        var cfg = _tables.TbItem.GetOrDefault(dropID);
        var list = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(cfg.RedirectID);
        // Unused slots hide their parent object. For example, four slots and two items hide slots
        // 2 and 3.
        for (int i = 0; i < rewardItemNews.Length; i++)
        {
            if (i < list.Count)
            {
                rewardItemNews[i].SetData(list[i], true, false, false);
            }
            else
            {
                rewardItemNews[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void OnClickNO()
    {
        // Only the decline button sets this flag; closing through btn_close or the mask does not.
        PlayerPrefs.SetInt("GiftNoticePanel", 1);
        OnClose();
    }

    private void OnClickYES()
    {
        OnClose();
        NotificationCenter.OpenNotificationSettings(NotificationSettingsSection.Application);
       
    }  

    private void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.GiftNoticePanel);
    }
}
