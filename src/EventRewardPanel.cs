/*
 * Shows a reward panel whose multiplier badge is visible only when the player's magnification is
 * above one. Tapping the mask blocks input, publishes RestartShowHomeUIEvent and destroys the
 * panel. OnEnable and OnDisable switch the canvas group's visibility and input.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using System;
using cfg;
using UniRx;
using TMPro;
using GameCore;
using asap.core;
using asap;

public class EventRewardPanel : BasePanel
{
    private CanvasGroup canvasGroup;
    private Image image_head;
    private TMP_Text text_name;
    private TMP_Text text_desc;
    private TMP_Text text_beilv;
    private TMP_Text text_reward_num;
    private Image image_reward_icon;
    private CanvasGroup trans_beilv;
    private Transform pos;
    Button btn_close;

    void Awake()
    {
        // The full-screen mask serves as the close button.
        btn_close = transform.Find("root/mask").GetComponent<Button>();


        canvasGroup = GetComponent<CanvasGroup>();
        image_head = transform.Find("root/beilv_panel/head").GetComponent<Image>();
        text_name = transform.Find("root/beilv_panel/text_name").GetComponent<TMP_Text>();
        text_desc = transform.Find("root/beilv_panel/text_title").GetComponent<TMP_Text>();
        trans_beilv = transform.Find("root/beilv_panel/bg_beilv/bg_beilv").GetComponent<CanvasGroup>();
        pos = transform.Find("root/beilv_panel/bg_beilv/pos");
        text_beilv = transform.Find("root/beilv_panel/bg_beilv/bg_beilv/text_beilv").GetComponent<TMP_Text>(); ;
        text_reward_num = transform.Find("root/reward_panel/text_title").GetComponent<TMP_Text>();
        image_reward_icon = transform.Find("root/reward_panel/icon").GetComponent<Image>();
    }

    protected override void Start()
    {
        base.Start();
        // The subscription is added to the inherited disposables, so it ends with them.
        btn_close.OnClickAsObservable().Subscribe(async x =>
        {
            // Raycasts are blocked first so further taps cannot trigger the close path again while
            // the panel is destroyed.
            canvasGroup.blocksRaycasts = false;
            GContext.Publish(new RestartShowHomeUIEvent());
            UIManager.Instance.DestroyUI(UITypes.EventRewardPanel);
        }).AddTo(disposables);
    }

    public void OnEnable()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;

        int index = GContext.container.Resolve<PlayerData>().GetMagnification();
        // A magnification of 1 hides the badge; 2 or more shows it.
        trans_beilv.gameObject.SetActive(index > 1);
    }
    public void OnDisable()
    {
        // Kills tweens with this id before hiding the panel and disabling its input.
        DOTween.Kill("EventRewardPanel");
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }
}
