using System.Collections.Generic;
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mail box (UITypes.FishingMailPopupPanel, opened from the more-menu's mail button): lists the
/// player's mail that the mail service holds, one MailSlot a mail; a slot opens its mail, and
/// closing that mail lists the box again.
/// </summary>
public class FishingMailPopupPanel : MonoBehaviour
{
    private Button btn_close;
    private MailSlot slotTemplate;
    private readonly List<MailSlot> slots = new List<MailSlot>();

    void Awake()
    {
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        slotTemplate = transform.Find("root/ScrollView/Viewport/Content/MailSlot").GetComponent<MailSlot>();
        slotTemplate.gameObject.SetActive(false);
    }

    void Start()
    {
        btn_close.onClick.AddListener(() => UIManager.Instance.DestroyUI(UITypes.FishingMailPopupPanel));
        RefreshMailList();
    }

    void RefreshMailList()
    {
        var mails = GContext.container.Resolve<IInGameMailService>().GetAllMail();
        for (int i = 0; i < mails.Count; i++)
        {
            if (i == slots.Count)
                slots.Add(Instantiate(slotTemplate, slotTemplate.transform.parent));
            slots[i].SetData(mails[i], RefreshMailList);
        }
        for (int i = mails.Count; i < slots.Count; i++)
            slots[i].gameObject.SetActive(false);
    }
}
