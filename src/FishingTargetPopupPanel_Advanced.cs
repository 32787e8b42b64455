/*
 * Popup for the collecting-target mode of the fishing event. Awake finds widgets by path. Start
 * makes the close and mask buttons destroy the panel and runs Init. Init fills the panel only when
 * FishingEventData has a collecting target whose extra drop config is ETFishCombine. It then shows
 * the title, a countdown, token progress toward TokenRequired, the target reward, two quality
 * bonus counts, and a caught or not-found card for each listed fish. A timer destroys the panel
 * when the target's end time passes.
 */
using System.Collections.Generic;
using asap.core;
using game;
using GameCore;
using cfg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UniRx;
using DG.Tweening;

/// <summary>
/// 目标模式
/// </summary>
public class FishingTargetPopupPanel_Advanced : BasePanel
{
    private FishingEventData _fishingEventData;
    public UnityEngine.UI.Button btn_close;

    // 遮罩按鈕
    public UnityEngine.UI.Button btn_mask;

    // 進度條
    public UnityEngine.UI.Image bar;

    // 條件icon
    public UnityEngine.UI.Image require;

    // 領取獎勵icon
    RewardItemNew reward;

    // 進度條數量數值
    public TMPro.TMP_Text text_progress;

    // 最上方標題
    public TMPro.TMP_Text text_title;

    //倒數時間
    public TMP_Text text_time;
    /// <summary>
    /// Created once by SetEndTime. The null check stops a second timer from being attached.
    /// </summary>
    Timer timer;

    Transform go_fishReward1;
    Transform go_fishReward2;

    /// <summary>
    /// Two fixed fish views; fish list index i is shown in view i.
    /// </summary>
    List<GameObject> go_eventFishs = new List<GameObject>();

    private void Awake()
    {
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        btn_mask = transform.Find("mask").GetComponent<Button>();
        bar = transform.Find("root/bg_bar/bar").GetComponent<Image>();
        require = transform.Find("root/btn_icon/icon").GetComponent<Image>();
        reward = transform.Find("root/btn_reward").GetComponent<RewardItemNew>();
        text_progress = transform.Find("root/bg_bar/text_progress").GetComponent<TMP_Text>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        text_time = transform.Find("root/text_time").GetComponent<TMP_Text>();

        go_fishReward1 = transform.Find("root/target_info/item1");
        go_fishReward2 = transform.Find("root/target_info/item2");
        go_eventFishs.Add(transform.Find("root/target_info/fish1" + "").gameObject);
        go_eventFishs.Add(transform.Find("root/target_info/fish2" + "").gameObject);
    }

    /// <summary>
    /// 弹窗初始化
    /// </summary>
    protected override void Start()
    {
        oldPanelName = BasePanel.PanelName;

        base.Start();
        btn_close.onClick.AddListener(() => { UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);});
        btn_mask.onClick.AddListener(() => { UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);});

        Init();
    }

    void Init()
    {
        var tDrops = _fishingEventData.collectingTarget;
        if (tDrops == null)
        {
            // With no current target, the panel keeps its prefab contents and still has no timer.
            return;
        }
        var collectingTargetInit = _fishingEventData.collectingTargetInit;

        var extraDrop = collectingTargetInit.FishingExtraDrop;
        // Any other extra drop type leaves the panel unfilled.
        if (extraDrop is ETFishCombine) {			
			var comb = extraDrop as ETFishCombine;
			SetEndTime();
			text_title.text = LocalizationMgr.GetText(collectingTargetInit.Title_l10n_key);
			var ui = GContext.container.Resolve<IUIService>();
			var tables = GContext.container.Resolve<Tables>();

			var dropInfo = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(tDrops.DropID);
			// The reward icon is set only when an item matches the target's DropID.
			if (dropInfo != null) {
				reward.SetData(dropInfo);
			}

			var curT = _fishingEventData.GetCurCollectingTarget();
			// Example: 30 of 50 tokens gives a fill of 0.6 and the text "30/50".
			bar.fillAmount = curT / (float)tDrops.TokenRequired;
			text_progress.text = string.Format("{0}/{1}", curT, tDrops.TokenRequired);

            var item = tables.TbItem[collectingTargetInit.TokenID];
			ui.SetImageSprite(require, item.Icon, BasePanel.PanelName);

			// Only the first two quality drops are shown, each as the first count of its
			// DropCountList with a "+" prefix.
			var fishDropIDs = comb.QualityExtraDropList;
			var dropId = fishDropIDs[0];
			var count = tables.TbDrop.Get(dropId).DropList.DropCountList[0];
			go_fishReward1.Find("text_num").GetComponent<TMP_Text>().text = "+"+count.ToString();
			dropId = fishDropIDs[1];
			count = tables.TbDrop.Get(dropId).DropList.DropCountList[0];
			go_fishReward2.Find("text_num").GetComponent<TMP_Text>().text = "+"+count.ToString();

            var fisnIDs = comb.FishIDList;
            var extraDropIDs = comb.FishExtraDropList;
            for (int i = 0; i < fisnIDs.Count; i++) {
                var id = fisnIDs[i];
				// The fish item's RedirectID gives the fish data id, and that id is also the key
				// for the caught count below.
				var fishId = tables.GetItemData(id).RedirectID;
				var fishInfo = tables.GetFishData(fishId);
				
				dropId = extraDropIDs[i];
				count = tables.TbDrop.Get(dropId).DropList.DropCountList[0];
				
				var view = go_eventFishs[i];
				// num is the recorded count for this fish. A value above 0 shows the photo and a
				// caught line containing num; otherwise the not-found photo and label appear.
				var num = _fishingEventData.GetEtDropAfterDropDic(fishId);

				var title = view.transform.Find("info/text_name");
				var text = view.transform.Find("info/text_catch");
				var bg = view.transform.Find("info/text_nofound");
				view.transform.Find("text_num").GetComponent<TMP_Text>().text = "+"+count.ToString();
				
                //是否有抓到指定魚
                if (num > 0)
                {
                    view.transform.Find("photo").gameObject.SetActive(true);
                    view.transform.Find("photo_nofound").gameObject.SetActive(false);
                    title.GetComponent<TMP_Text>().text = LocalizationMgr.GetFormatTextValue(fishInfo.Name_l10n_key) + ":";
                    text.GetComponent<TMP_Text>().text = LocalizationMgr.GetFormatTextValue("UI_FishingTargetPopupPanel_Advanced_3", num);

                    bg.gameObject.SetActive(false);
                }
                else
                {
                    view.transform.Find("photo").gameObject.SetActive(false);
                    title.GetComponent<TMP_Text>().text = LocalizationMgr.GetFormatTextValue(fishInfo.Name_l10n_key) + ":";
                    view.transform.Find("photo_nofound").gameObject.SetActive(true);

                    // In the not-found branch the catch text is hidden, and only the name line and
                    // the not-found label remain.
                    text.gameObject.SetActive(false);

                    bg.gameObject.SetActive(true);
                }
            }
        }
	}

    void SetEndTime()
    {
        if (timer == null)
        {
            // Seconds from now until the target's end time. The timer destroys the panel when they
            // run out.
            var sec = (_fishingEventData.GetCollectingTargetEndTime() - ZZTimeHelper.UtcNow().UtcNowOffset()).TotalSeconds;
            timer = this.AttachTimer((float)sec, () =>
            {
                UIManager.Instance.DestroyUI(UITypes.FishingTargetPopupPanel);
            }, (float elapsed) =>
            {
                // Each tick recomputes the remaining time from the clock, not from elapsed, so the
                // shown time follows the real end time.
                var remaining = _fishingEventData.GetCollectingTargetEndTime() - ZZTimeHelper.UtcNow().UtcNowOffset();
                text_time.text = ConvertTools.ConvertTime2(remaining.Days, remaining.Hours, remaining.Minutes, remaining.Seconds);
            });
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Destroying this panel also destroys FishCardReviewPopupPanel.
        UIManager.Instance.DestroyUI(UITypes.FishCardReviewPopupPanel);
    }



}
