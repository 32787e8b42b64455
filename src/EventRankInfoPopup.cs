/*
 * Fills an event rank info popup with the points gained per drop and the player's current
 * magnification. Awake looks up fixed child paths once, collecting four bank labels, three bomb
 * labels and the target icon under each label. Start then reads the resolved fishing event data
 * and player data to fill them, so it relies on Awake having run first.
 */
using System.Collections.Generic;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.UI;

public class EventRankInfoPopup:MonoBehaviour
{
    private PlayerData _playerData;
    
    /// <summary>
    /// Labels under event2, in child order item1 to item4, filled from PointRobbery.
    /// </summary>
    List<TMPro.TMP_Text> bankDrop;
    /// <summary>
    /// Labels under event1, filled from PointDestruction.
    /// </summary>
    List<TMPro.TMP_Text> bombDrop;

    /// <summary>
    /// Holds the bank label icons first, then the bomb label icons, seven in all, and each gets the
    /// same token icon.
    /// </summary>
    private List<Image> requireIcon;

    private Transform beilvpanel_max;
    private Transform bg_beilvlpanel;
    private TMPro.TMP_Text text_beilvpanel_content;
    private void Awake()
    {   
        _playerData = GContext.container.Resolve<PlayerData>();
        this.bankDrop= new List<TMPro.TMP_Text>();
        this.bombDrop= new List<TMPro.TMP_Text>();
        this.bankDrop.Add(this.transform.Find("event2/p_icon_item1/text_num").GetComponent<TMPro.TMP_Text>());
        this.bankDrop.Add(this.transform.Find("event2/p_icon_item2/text_num").GetComponent<TMPro.TMP_Text>());
        this.bankDrop.Add(this.transform.Find("event2/p_icon_item3/text_num").GetComponent<TMPro.TMP_Text>());
        this.bankDrop.Add(this.transform.Find("event2/p_icon_item4/text_num").GetComponent<TMPro.TMP_Text>());

        this.bombDrop.Add(this.transform.Find("event1/p_icon_item1/text_num").GetComponent<TMPro.TMP_Text>());
        this.bombDrop.Add(this.transform.Find("event1/p_icon_item2/text_num").GetComponent<TMPro.TMP_Text>());
        this.bombDrop.Add(this.transform.Find("event1/p_icon_item3/text_num").GetComponent<TMPro.TMP_Text>());
        requireIcon = new List<Image>();
        for (int i = 0; i < this.bankDrop.Count; i++)
        {
            requireIcon.Add(this.bankDrop[i].transform.Find("icon_target").GetComponent<Image>());
        }
        for (int i = 0; i < this.bombDrop.Count; i++)
        {
            requireIcon.Add(this.bombDrop[i].transform.Find("icon_target").GetComponent<Image>());
        }

        beilvpanel_max = transform.Find("beilvpanel/bg_beilv_max").GetComponent<Transform>();
        bg_beilvlpanel = transform.Find("beilvpanel/bg_beilv").GetComponent<Transform>();
        text_beilvpanel_content = transform.Find("beilvpanel/bg_beilv/text_beilv").GetComponent<TMPro.TMP_Text>();

    }

    public void Start(){
       var fishingEventData =  GContext.container.Resolve<FishingEventData>();
       // Drop values are written only when rankTarget is set, while the magnification panel below
       // is updated either way.
       if(fishingEventData.rankTarget!=null){
        Item item = GContext.container.Resolve<Tables>().TbItem[fishingEventData.rankInit.TokenID];
        for (int i = 0; i < this.requireIcon.Count; i++)
        {
            GContext.container.Resolve<IUIService>().SetImageSprite(this.requireIcon[i], item.Icon, BasePanel.PanelName);
        }
        // Writes every PointRobbery entry except the last, so with five entries, indexes 0 to 3
        // fill the four bank labels.
        for (int i = 0; i < fishingEventData.rankInit.PointRobbery.Count-1; i++)
        {
            this.bankDrop[i].text = "+"+fishingEventData.rankInit.PointRobbery[i];
        }
        // The three bomb labels bound this loop, so PointDestruction is read at indexes 0 to 2.
        for (int i = 0; i < this.bombDrop.Count ; i++)
        {
            this.bombDrop[i].text ="+"+fishingEventData.rankInit.PointDestruction[i];
        }
       }

        bool isMax = _playerData.IsMaxMagnification();
        this.beilvpanel_max.gameObject.SetActive(isMax);
        this.bg_beilvlpanel.gameObject.SetActive(!isMax);
        // A magnification of 3, for example, reads as x3.
        this.text_beilvpanel_content.text =  isMax? "MAX" : $"x{_playerData.GetMagnification()}";
    }
}
