/*
 * Fills one entry of the event report popup. It shows the icon for the report type, writes a
 * localized line and a time-since-event text, and passes the player id to ReportBase.Init for the
 * name and head. Aquarium entries parse a '#'-separated content string: the fourth field is an
 * item id used for the fish sprite, the rate tag and a quality label, and the fifth is a release
 * flag. Types with no case hide the whole entry, but the time text and Init still run for them.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventReportPopupItem : ReportBase
{
	private TMPro.TMP_Text text_info;
	/// <summary>
	/// Found in Awake but not changed by SetData.
	/// </summary>
	private GameObject icon_time;
	private GameObject icon_bomb;
	private GameObject icon_bankheist;
    private GameObject icon_lure;
    private GameObject icon_hunting;
    private TMP_Text text_time;

    protected override void Awake()
	{
		base.Awake();
		text_info = transform.Find("info/text_info").GetComponent<TMPro.TMP_Text>();
		icon_time = transform.Find("icon_time").gameObject;
		icon_bomb = transform.Find("icon_bomb").gameObject;
		icon_bankheist = transform.Find("icon_bankheist").gameObject;
		icon_lure = transform.Find("icon_lure").gameObject;
        icon_hunting = transform.Find("icon_hunting").gameObject;
        text_time = transform.Find("text_time").GetComponent<TMP_Text>();
    }

	public void SetData(EventPopupData eventPopupData)
	{
        // Each icon has its own comparison, so at most one is shown; Picture and unhandled types
        // leave all four hidden.
        icon_lure.SetActive(eventPopupData.type == ReportDataType.Energy);
        icon_bomb.SetActive(eventPopupData.type == ReportDataType.Bomb);
        icon_bankheist.SetActive(eventPopupData.type == ReportDataType.Heist);
        icon_hunting.SetActive(eventPopupData.type == ReportDataType.Aquarium);
        switch (eventPopupData.type)
		{
			case ReportDataType.Bomb:
				text_info.text = LocalizationMgr.GetText("UI_HomePanel_101010");
				break;
			case ReportDataType.Heist:
                text_info.text = LocalizationMgr.GetFormatTextValue("UI_HomePanel_101009", eventPopupData.content);
                break;
			case ReportDataType.Picture:
                text_info.text = LocalizationMgr.GetText("UI_HomePanel_101008");
                break;
            case ReportDataType.Energy:
                text_info.text = LocalizationMgr.GetText("UI_EventReportPopupPanel_6");
                break;
            case ReportDataType.Aquarium:
                // Content must hold at least five '#' fields to be read in full; shorter strings
                // fall back to an empty quality label and the non-release sentence.
                var splits = eventPopupData.content.Split('#');
                string qualityText = "";
                if (splits.Length > 3 && int.TryParse(splits[3], out int fishId))
                {
                    Item item = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(fishId);
                    if (item != null)
                    {
                        // These child images are looked up on every Aquarium call rather than
                        // cached in Awake.
                        Image icon_rate = transform.Find("icon_hunting/head/icon_rate").GetComponent<Image>();
                        Image icon_fish = transform.Find("icon_hunting/head/mask_fish/icon_fish").GetComponent<Image>();
                        IUIService iUIService = GContext.container.Resolve<IUIService>();
                        // The rate tag sprite uses the raw quality, while the text label below
                        // uses the value capped at 6.
                        iUIService.SetImageSprite(icon_rate, $"icon_fish_rate_tag_{item.Quality}");
                        iUIService.SetImageSprite(icon_fish, item.Icon);
                        int quality = item.Quality;
                        if (quality > 6)
                        {
                            quality = 6;
                        }
                        // For example, quality 3 becomes key "UI_FishingMapPanel_101014", and any
                        // quality above 6 gives suffix 7.
                        qualityText = LocalizationMgr.GetText(string.Format("UI_FishingMapPanel_10101{0}", quality + 1));
                    }
                }
                // A missing, unparsable or false fifth field all lead to the non-release sentence.
                if (splits.Length > 4 && bool.TryParse(splits[4], out bool isRelease) && isRelease)
                {
                    text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventReportPopupPanel_8", qualityText);
                }
                else
                {
                    text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventReportPopupPanel_7", qualityText);
                }
                break;
            default:
				// Only hides the entry; the time text and Init below still run.
				base.gameObject.SetActive(false);
				break;
		}

        // Elapsed time is current UTC minus createTime, so createTime must use the same time base
        // as ZZTimeHelper.UtcNow for the gap to make sense.
        var gap = ZZTimeHelper.UtcNow() - eventPopupData.createTime;
        text_time.text = LocalizationMgr.GetFormatTextValue("UI_FishingMailPopupPanel_6", ConvertTools.ConvertTime3(gap));
        Init(eventPopupData.playerID);
    }
}
