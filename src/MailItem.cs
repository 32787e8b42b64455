/*
 * Shows one mail entry. Awake finds the child text fields, head button and icons by path. SetData
 * stores the entry and activates the object, and Start then fills the texts and toggles the icons
 * from the entry's type. SetData must run before Start, since Start reads data and would throw on
 * null.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MailItem : MonoBehaviour
{
    public TMP_Text text_name, text_info, text_time;
    private Head btn_head;
    private GameObject icon_mail, icon_gift, icon_time;
    private GameObject bg_done;
    private Button btn;
    private MailItemData data;

    private void Awake()
    {
        text_name = transform.Find("info/text_name").GetComponent<TMP_Text>();
        text_info = transform.Find("info/text_info").GetComponent<TMP_Text>();
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
        btn_head = transform.Find("btn_head").GetComponent<Head>();
        icon_mail = transform.Find("icon_mail").gameObject;
        icon_gift = transform.Find("icon_gift").gameObject;
        icon_time = transform.Find("icon_time").gameObject;
        bg_done = transform.Find("bg_done").gameObject;
    }

    void Start()
    {
        text_name.text = data.name;
        text_info.text = data.info;
        text_time.text = data.time;
        // Only one of the head button and mail icon is shown per type, while gift turns on two
        // icons.
        btn_head.gameObject.SetActive(data.type == MailType.head);
        icon_mail.SetActive(data.type == MailType.mail);
        icon_gift.SetActive(data.type == MailType.gift);
        icon_time.SetActive(data.type == MailType.gift);
        // Only head entries pass their icon string on to the Head component.
        if (data.type == MailType.head)
        {
            btn_head.SetData(data.icon);
        }
    }

    private async void OnClick()
    {
        await UIManager.Instance.ShowUI(UITypes.FishingMailInfoPopupPanel);
    }

    public void SetData(MailItemData data)
    {
        this.data = data;
        gameObject.SetActive(true);
    }
}
