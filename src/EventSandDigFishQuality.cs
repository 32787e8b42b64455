/*
 * Shows one fish-quality badge. ShowInfo takes the icon name at index in the global config's
 * FishQualityIcon list, sets that sprite and a "+count" label, and hides both image and text when
 * the index is past the list's end.
 */
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventSandDigFishQuality
{
    public Image Img;
    public TextMeshProUGUI Txt;

    public EventSandDigFishQuality( Image img, TextMeshProUGUI txt)
    {
        Img = img;
        Txt = txt;
    }
    
    public void ShowInfo(int index,int count)
    {
        var config = GContext.Resolve<cfg.Tables>().TbGlobalConfig.FishQualityIcon;
        if (config.Count > index)
        {
            SetVisible(true);
            var name = config[index];
            // For example, count 3 shows "+3".
            Txt.text = "+"+count;
            GContext.Resolve<IUIService>().SetImageSprite(Img, name, "");
        }
        else
        {
            SetVisible(false);
        }
    }

    public void SetVisible(bool boo)
    {
        Img.gameObject.SetActive(boo);
        Txt.gameObject.SetActive(boo);
    }
}
