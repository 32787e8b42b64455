/*
 * Handles the store-rating popup: each of its four buttons records a "store_rating" analytics
 * event with its choice and then destroys the panel. The close and cancel buttons both record
 * "close". The diss button also records a "click_support" event and opens the AIHelp support view.
 * The encourage button asks the platform for an in-app review using the configured store URL.
 */
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class AppraisePopupPanel : MonoBehaviour
{
        private Button btn_close;
        private Button btn_diss;
        private Button btn_cancel;
        private Button btn_encourage;
        
    private void Awake()
    {
        // Resolved once here and captured by the encourage handler, so the store URL is read from
        // this config only when that button is clicked.
        var config = GContext.container.Resolve<IConfig>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_cancel = transform.Find("root/btn_cancel/btn_green").GetComponent<Button>();
        btn_diss = transform.Find("root/btn_diss/btn_green").GetComponent<Button>();
        btn_encourage = transform.Find("root/btn_encourage/btn_green").GetComponent<Button>();
        
        btn_close.onClick.AddListener(() =>
        {
            // Content is added inside the using block, so each event object is disposed as soon as
            // its fields are set.
            using (var eventData = GEvent.TackEvent("store_rating", false))
            {
                eventData.AddContent("select","close");
            }
            Close();
        });
        btn_cancel.onClick.AddListener(() =>
        {
            using (var eventData = GEvent.TackEvent("store_rating", false))
            {
                eventData.AddContent("select","close");
            }
            Close();
        });
        btn_diss.onClick.AddListener(() =>
        {
            using (var eventData = GEvent.TackEvent("click_support", false))
            {
                eventData.AddContent("button_position",2);
            }
            using (var eventData = GEvent.TackEvent("store_rating", false))
            {
                eventData.AddContent("select","aihelp");
            }
            AIHelp.AIHelpSupport.Show("E001");
            Close();
        });
        btn_encourage.onClick.AddListener(() =>
        {
            using (var eventData = GEvent.TackEvent("store_rating", false))
            {
                eventData.AddContent("select","rating");
            }
            // With no APP_Store_URL entry in config, an empty string is passed.
            tysdk.AppRequestReview.RequestReview(config.Get("APP_Store_URL",string.Empty));
            Close();
        });
    }

    private void Close()
    {
        UIManager.Instance.DestroyUI(UITypes.AppraisePopupPanel);
    }
}
