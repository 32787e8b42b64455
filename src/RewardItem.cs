/*
 * Shows one reward slot as an icon with an optional quantity label and received marker, and can
 * open an item tip when clicked. Awake fills in only the references not set in the Inspector, and
 * the text label and received marker are allowed to be absent. One SetData overload works from an
 * ItemData and controls whether clicks open a tip; the other takes an id with preformatted text.
 * Both activate the slot.
 */
using asap.core;
using cfg;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour {
    public Image icon;
    public TMP_Text text_num;
    public GameObject received;
    public Button btn_click;
    private int id;
    private float count;
    /// <summary>
    /// Set only by the ItemData overload of SetData; the id/text overload keeps whatever value was
    /// there before.
    /// </summary>
    private bool isClick;
    private Tables _tables => GContext.container.Resolve<Tables>();

    private void Awake() {
        if (icon == null)
            icon = transform.Find("icon").GetComponent<Image>();
        if (text_num == null)
            text_num = transform.Find("text_num")?.GetComponent<TMP_Text>();
        if (received == null)
            received = transform.Find("received")?.gameObject;
        if (btn_click == null)
            btn_click = GetComponent<Button>();
    }

    public void SetReceived(bool _isReceived) {
        if (received != null)
            received.SetActive(_isReceived);
    }

    private void Start() {
        if (btn_click != null)
            btn_click.onClick.AddListener(OnClick);
    }
    
    private void OnClick() {
        // Clicks do nothing until SetData has stored a non-zero id with clicking enabled.
        if(id==0 ||  !isClick)
            return;
        
        // Passes -1 as the count, since this slot does not forward its stored quantity to the tip.
        GContext.container.Resolve<PlayerItemData>().ShowItemTips(id, transform, -1f);
    }

    public void SetData(ItemData itemData, bool isClick = false) {
        this.isClick = isClick;
        gameObject.SetActive(true);
        // Clears the received marker so that a reused slot does not keep a state from earlier
        // data.
        SetReceived(false);
        id = itemData.id;
        count = itemData.count;
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, _tables.GetItemIconName(id), BasePanel.PanelName);
        if (text_num) {
            // Counts of 1 or less show no label. For example, 1 gives an empty string and 2500
            // gives ConvertTools' formatted number.
            if ((int)count>1) {
                text_num.text = ConvertTools.GetNumberString((int)count);
            } else {
                text_num.text = "";
            }
        }
    }

    public void SetData(int itemId, string text = null) {
        id = itemId;
        GContext.container.Resolve<IUIService>().SetImageSprite(icon, _tables.GetItemIconName(id), BasePanel.PanelName);
        // The literal "-1" means "no label" and is turned into null before it is assigned.
        if (text == "-1")
            text = null;
        if (text_num) {
            text_num.text = text;
        }

        gameObject.SetActive(true);
    }
}
