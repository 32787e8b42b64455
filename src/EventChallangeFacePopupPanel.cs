/*
 * Shows the current challenge map's entry popup and moves the player into that map. Awake resolves
 * FishingChallengeCenter and finds child widgets by fixed paths, so each path must exist. Start
 * wires the buttons, fills the texts from the center's current map and match data, then asks the
 * guide system to check its trigger. Entering loads the map's environment and prefab. It then goes
 * in either directly or through the cloud transition panel's button, and finally switches the map
 * and opens the matching panel.
 */
using GameCore;
using System;
using System.Collections.Generic;
using asap.core;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Playables;
using cfg;

public class EventChallangeFacePopupPanel : MonoBehaviour
{
    FishingChallengeCenter FCC;
    Image bg_map;
    TMP_Text text_map;
    TMP_Text text_map1;
    TMP_Text text_map2;
    TMP_Text text_title;
    TMP_Text text_title1;
    TMP_Text text_title2;
    TMP_Text text_remaing;
    Button btn_enter;
    Button btn_close;

    private void Awake()
    {
        FCC = GContext.container.Resolve<FishingChallengeCenter>();
        bg_map = transform.Find("root/mask_map/img_map").GetComponent<Image>();
        text_map = transform.Find("root/text_map").GetComponent<TMP_Text>();
        text_map1 = transform.Find("root/text_map/text_map1").GetComponent<TMP_Text>();
        text_map2 = transform.Find("root/text_map/text_map2").GetComponent<TMP_Text>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        text_title1 = transform.Find("root/text_title/text_title1").GetComponent<TMP_Text>();
        text_title2 = transform.Find("root/text_title/text_title2").GetComponent<TMP_Text>();
        text_remaing = transform.Find("root/text_remaing").GetComponent<TMP_Text>();
        btn_enter = transform.Find("root/btn_enter/btn_green").GetComponent<Button>();
        btn_close = transform.Find("btn_close").GetComponent<Button>();
    }

    void Start()
    {
        btn_enter.onClick.AddListener(OnEnterNewMap);
        btn_close.onClick.AddListener(OnClose);

        Init();

        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("EventChallangeFacePopupPanel");
    }

    void Init()
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_map, FCC.challengeMapData.Bg);

        text_map.text = text_map1.text = text_map2.text = LocalizationMgr.GetText(FCC.challengeMapData.Name_l10n_key);
        text_title.text = text_title1.text = text_title2.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_7", FCC.challengeMatchMain.Level);

        // Remaining tries are DailyTimes minus number; for example, 5 and 2 give "3/5".
        var n = FCC.number;
        var total = FCC.challengeMatchConfig.DailyTimes;
        text_remaing.text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_2", $"{total - n}/{total}");
    }

    async void OnEnterNewMap()
    {
        var cfg = GContext.container.Resolve<Tables>().TbMapData.DataMap[FCC.challengeMapData.ID];

        btn_enter.enabled = false;
        // When Loads reports false, OnEnter is handed to the transition panel's button instead of
        // running now, and the enter button is enabled again.
        if (!await GContext.container.Resolve<ILoadResourceService>().Loads(new List<string>() { cfg.EnvName, FCC.PrefabName }))
        {
            var ts = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            ts.GetComponent<CloudTransitionPanel>().SetBtn(true, OnEnter);
            btn_enter.enabled = true;
        }
        else
        {
            OnEnter();
        }
    }

    async void OnEnter()
    {
        btn_enter.enabled = false;
        GContext.Publish(new ShowHomeMapEvent() { mapID = FCC.challengeMapData.ID });
        // The map switch is published half a second before this panel is destroyed. Only static
        // calls follow OnClose, so nothing after it reads this panel's fields.
        await new WaitForSeconds(0.5f);

        OnClose();

        await UIManager.Instance.ShowUI(UITypes.EventChallangeMatchingPopupPanel);

        GContext.Publish(new EndTransition());
    }

    void OnClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventChallangeFacePopupPanel);
    }
}
