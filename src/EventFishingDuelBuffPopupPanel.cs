/*
 * Popup that describes the current duel mode's buff. Start reads the manager's eventSoloMode
 * config to set the image, title and localized description. For an ES_MoreFish mode, it formats
 * the description with that mode's Damage as a percentage. The mask and the close button both
 * destroy the popup through UIManager.
 */
using cfg;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventFishingDuelBuffPopupPanel : MonoBehaviour
{
    private Button mask;
    private Button btn_close;
    private TMP_Text text_title;
    private Image img_buff;
    private TMP_Text text_content;

    void Awake()
    {
        mask = transform.Find("mask").GetComponent<Button>(); 
        btn_close = transform.Find("btn_close").GetComponent<Button>();
        text_title = transform.Find("root/text_title").GetComponent<TMP_Text>();
        img_buff = transform.Find("root/img_buff").GetComponent<Image>();
        text_content = transform.Find("root/text_content").GetComponent<TMP_Text>();

    }

    void Start()
    {
        mask.onClick.AddListener(OnCilckClose);
        btn_close.onClick.AddListener(OnCilckClose);
        var eventFishingDuelManager = GContext.container.Resolve<FishingDuelManager>();

        // Without a manager or mode config, the texts and image keep their prefab values.
        if (eventFishingDuelManager != null && eventFishingDuelManager.eventSoloMode != null)
        {
            var soloModeCfg = eventFishingDuelManager.eventSoloMode;
            GContext.container.Resolve<IUIService>().SetImageSprite(img_buff, soloModeCfg.Bg);
            text_title.text = LocalizationMgr.GetText(soloModeCfg.Title_l10n_key);
            string content = LocalizationMgr.GetText(soloModeCfg.Desc_l10n_key);
            if (soloModeCfg.ModeParam is ES_MoreFish)
            {
                var moreFish = (soloModeCfg.ModeParam as ES_MoreFish);
                // The localized description is used as a format string, and Damage fills its first
                // placeholder.
                content = string.Format(content, moreFish.Damage.ToPercentageString());
            }
            text_content.text = content;
        }

    }

    private void OnCilckClose()
    {
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelBuffPopupPanel);
    }
}
