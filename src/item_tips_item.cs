/*
 * Fills the generic item tooltip with the icon, name, description and a count line whose format
 * depends on type and subtype.
 */
using cfg;
using GameCore;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class item_tips_item : MonoBehaviour
{
    public RewardItemNew rewardItemNew;
    public TMP_Text text_name;
    public TMP_Text text_num;
    public TMP_Text text_content;
    public Image bg_name;


    public void Init(Item item,double count)
    {
        rewardItemNew.SetData(item, 1, false, false);
        rewardItemNew.text_num.gameObject.SetActive(false);
        text_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
        text_content.text = LocalizationMgr.GetText(item.Desc_l10n_key);
        if(item.Type == 2)
        {
            //体力和专注力
            if(item.SubType == 4 || item.SubType == 6)
            {
                // These subtypes show the raw double with a percent sign in current-culture
                // format, so 12.5 becomes "12.5%". Every other item goes through the int cast, so
                // 2.7 shows as 2.
                text_num.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", $"{count}%");
            }
            else
            {
                text_num.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", ConvertTools.GetNumberString((int)count));
            }
        }
        else
        {
            text_num.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", ConvertTools.GetNumberString((int)count));
        }
    }
}
