/*
 * Popup showing the reward items tied to a score goal, with the required icon, the owned score and
 * the target score; its close button just deactivates it. Either Init overload resets the slots
 * and texts, and SetContent then places the box and its arrow near a world position.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using asap.core;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;

public class BarItemTips : MonoBehaviour
{
    public RectTransform content;
    public GameObject arrow;
    
    public GameObject rewardEmptyGo1;
    public GameObject rewardEmptyGo2;
    
    public GameObject[] rewardGos;
    
    public RewardItemNew[] rewards;
    
    public TMP_Text textTarget;
    public TMP_Text textOwned;

    public Button btnClose;
    
    public Image require_icon;

    void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Always uses the one-slot layout. textOwned is null-checked here, and the target line uses
    /// the _18 key, not the _16 key of the list form.
    /// </summary>
    public void Init(ItemData itemData,string icon, int targetScore, int score)
    {
        var uiService = GContext.Resolve<IUIService>();
        uiService.SetImageSprite(require_icon,icon);
 
        rewardEmptyGo1.SetActive(true);
        rewardEmptyGo2.SetActive(true);
        
        rewardGos[0].SetActive(true);
        for (int i = 1; i < rewardGos.Length; i++)
        {
            rewardGos[i].SetActive(false);
        }

        rewards[0].SetData(itemData, true, false, false);
        if (textOwned != null)
        {
            textOwned.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", score);
        }
        textTarget.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_18", targetScore);
    }

    public void Init(List<ItemData> items, string icon, int targetScore, int score)
    {
        var uiService = GContext.Resolve<IUIService>();
        uiService.SetImageSprite(require_icon,icon);
        // One item gets the single-slot layout and several hide the placeholders. An empty list
        // changes no slot and leaves the previous display.
        if (items.Count == 1)
        {
            rewardEmptyGo1.SetActive(true);
            rewardEmptyGo2.SetActive(true);
            rewardGos[0].SetActive(true);
            for (int i = 1; i < rewardGos.Length; i++)
            {
                rewardGos[i].SetActive(false);
            }
            rewards[0].SetData(items[0], true, false, false);
        }
        else if (items.Count > 1)
        {
            rewardEmptyGo1.SetActive(false);
            rewardEmptyGo2.SetActive(false);
            for (int i = 0; i < rewardGos.Length; i++)
            {
                // Slots past items.Count are hidden, and rewards is indexed alongside rewardGos,
                // so it needs an entry for each slot shown.
                rewardGos[i].SetActive(i < items.Count);
                if (i < items.Count)
                {
                    rewards[i].SetData(items[i], true, false, false);
                }
            }
        }
        textOwned.text = LocalizationMgr.GetFormatTextValue("UI_item_tips_1", score);
        textTarget.text = LocalizationMgr.GetFormatTextValue("UI_EventRankPopupPanel_16", targetScore);
    }

    
    public void SetContent(Vector3 pos)
    {
        content.position = pos;
        // Half of the panel width left after the box and an 80-unit margin, e.g. (1000 - 600 - 80)
        // / 2 = 160.
        var width = (transform.GetComponent<RectTransform>().rect.width - content.rect.width - 80f) / 2;
        
        Vector3 temp = content.transform.localPosition;
        // x is set to 0 before the bound check, so the box keeps the height from pos but is
        // centred, while the arrow alone follows pos.x.
        temp.x = 0;
        if (temp.x > width)
            temp.x = width;
        else if (temp.x < -width)
            temp.x = -width;
        
        arrow.transform.position = new Vector3(pos.x, arrow.transform.position.y);

        content.transform.localPosition = temp;
    }
}
