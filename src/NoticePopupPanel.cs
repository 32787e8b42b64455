/*
 * Shows the current title news in a popup. Start publishes a TitleNewsEvent and fills the title,
 * body and date from whatever item that event holds afterwards. All three buttons (mask, close and
 * confirm) destroy the panel.
 */
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PlayFab;
using PlayFab.ClientModels;
using SimpleJSON;
using System;
using cfg;
using Random = UnityEngine.Random;
using game;


public class NoticePopupPanel : MonoBehaviour
{
    public Button btn_close;
    public Button btn_close2;

    public Button btn_sure;
    public TMP_Text text_content;
    public TMP_Text text_time;

    public TMP_Text text_title;

    private void Awake()
    {
        btn_close = transform.Find("mask").GetComponent<Button>();
        btn_close2 = transform.Find("btn_close").GetComponent<Button>();
        btn_sure = transform.Find("root/btn_sure/btn_green").GetComponent<Button>();
        text_content = transform.Find("root/ScrollView/Viewport/Content/text_content").GetComponent<TMP_Text>();
        text_time = transform.Find("root/ScrollView/Viewport/Content/text_time").GetComponent<TMP_Text>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
    }
    private void Start()
    {
        btn_close.onClick.AddListener(OnClose);
        btn_sure.onClick.AddListener(OnClose);
        btn_close2.onClick.AddListener(OnClose);
        // The result is read back from the same event object after Publish, so text appears only
        // if a subscriber fills titleNewsItem during the publish call. Otherwise the texts keep
        // their prefab values.
        var evt = new TitleNewsEvent { show = true };
        GContext.Publish(evt);

        var des = evt.titleNewsItem;
        if (des != null)
        {
            text_title.text = des.Title;
            text_content.text = des.Body;
            // Formatted day first, then month and year, with a two-digit day and month.
            text_time.text = des.Timestamp.ToString("dd/MM/yyyy");
        }
    }

    void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.NoticePopupPanel);
    }
}
