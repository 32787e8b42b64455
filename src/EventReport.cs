/*
 * Writes a localized sentence into one report row based on the report type, then passes the player
 * id to ReportBase.Init, which fills in the name and head. For Aquarium reports, the content is a
 * '#'-separated string: the fourth field is an item id whose quality picks a label, and the fifth
 * is a release flag that chooses between two sentences.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class EventReport : ReportBase
{
    private TMPro.TMP_Text text_info;

    protected override void Awake()
    {
        base.Awake();
        text_info = transform.Find("info/text_info").GetComponent<TMPro.TMP_Text>();
    }
    public void SetData(string playFabId, string content, ReportDataType reportDataType)
    {
        if (reportDataType == ReportDataType.Bomb)
        {
            text_info.text = LocalizationMgr.GetText("UI_HomePanel_101010");
        }
        else if (reportDataType == ReportDataType.Heist)
        {
            text_info.text = LocalizationMgr.GetFormatTextValue("UI_HomePanel_101009", content);
        }
        else if (reportDataType == ReportDataType.Aquarium)
        {
            var splits = content.Split('#');
            string qualityText = "";
            // If the content has fewer than four fields, the id does not parse, or the item is not
            // found, qualityText stays empty and is still formatted into the sentence.
            if(splits.Length > 3 && int.TryParse(splits[3],out int fishId))
            {
                Item item = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(fishId);
                if(item != null)
                {
                    int quality = item.Quality;
                    // Quality is capped at 6, so the key suffix goes up to 7; for example, quality
                    // 2 gives "UI_FishingMapPanel_101013".
                    if (quality > 6)
                    {
                        quality = 6;
                    }
                    qualityText = LocalizationMgr.GetText(string.Format("UI_FishingMapPanel_10101{0}", quality + 1));
                }
            }
            if(splits.Length > 4 && bool.TryParse(splits[4],out bool isRelease) && isRelease)
            {
                text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventReportPopupPanel_8", qualityText);
            }
            else
            {
                text_info.text = LocalizationMgr.GetFormatTextValue("UI_EventReportPopupPanel_7", qualityText);
            }
        }
        // This runs for every type, including ones with no branch above, whose text_info keeps its
        // earlier text.
        Init(playFabId);
    }
}
