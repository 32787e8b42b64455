/*
 * Draws one reward entry in a tooltip. Awake finds the icon, the three text areas and star1 to
 * star5. SetData hides all three text areas and then shows one, chosen by the item's Type and
 * SubType. It sets the icon last and activates the object, which undoes reward_tips hiding an
 * unused slot.
 */
using System.Collections.Generic;
using UnityEngine;
using cfg;
using GameCore;
using TMPro;

public class tips_reward_item : MonoBehaviour
{
   
    public UnityEngine.UI.Image icon;
    public TMP_Text text_num;
    public TMP_Text text_num_yellow;
    public GameObject card_info;
    public TMP_Text text_num_card;
    public List<GameObject> star = new List<GameObject>();

    private void Awake()
    {
        icon = transform.Find("icon").GetComponent<UnityEngine.UI.Image>();
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
        card_info = transform.Find("card_info").gameObject;
        text_num_card = card_info.transform.Find("card_num/text_num").GetComponent<TMP_Text>();
        text_num_yellow = transform.Find("text_num_yellow").GetComponent<TMP_Text>();
        for (int i = 1; i < 6; i++)
        {
            star.Add(transform.Find("card_info/star/star" + i).gameObject);
        }
    }

    public void SetData(int itemId, string text = null)
    {
        var config = GContext.container.Resolve<Tables>().GetItemData(itemId);
        text_num_yellow.gameObject.SetActive(false);
        card_info.SetActive(false);
        text_num.gameObject.SetActive(false);
        if(config.Type == 1 && (config.SubType == 1 || config.SubType == 2))
        {
            text_num_yellow.gameObject.SetActive(true);
            text_num_yellow.text = text;
        }
        else if (config.Type == 9 && config.SubType == 5)// 竿池配件
        {
            // Desc is split on '#': field 2 becomes the card count text and field 1 the star
            // count. Desc therefore needs at least three fields with an integer second field, or
            // int.Parse throws. Example: "a#3#12" lights stars 1 to 3 and shows "12".
            var tempD = config.Desc.Split('#');
            card_info.SetActive(true);
            text_num_card.text= tempD[2];
            var serterNum = int.Parse(tempD[1]);
            for (int i = 0; i < star.Count; i++)
            {
                star[i].SetActive(i < serterNum);
            }
        }
        else
        {
            text_num.gameObject.SetActive(true);
            text_num.text = text;
        }
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, config.Icon, BasePanel.PanelName);
        this.gameObject.SetActive(true);
    }
}
