/*
 * Displays one club's summary as a list row. Awake finds the child labels, head widget and the
 * row's own Button by path, Start wires the click to OnBtnItem, and OnInit copies the bound data
 * into them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// 单位列表Item
/// </summary>
public class ClubItem: PanelItemBase<ClubItemData>
{
    public TMP_Text text_name;
    public TMP_Text text_stage;
    public ClubHead head;
    public TMP_Text text_people_num;
    public TMP_Text text_club_trophy;
    public Button btn_click;


    private void Awake()
    {
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_stage = transform.Find("text_stage").GetComponent<TMP_Text>();
        head = transform.Find("btn_head").GetComponent<ClubHead>();
        text_people_num = transform.Find("info/text_people_num").GetComponent<TMP_Text>();
        text_club_trophy = transform.Find("info/text_club_trophy").GetComponent<TMP_Text>();
        // The Button sits on this row's own object, not a child, so a click anywhere on the row
        // triggers it.
        btn_click = transform.GetComponent<Button>();
    }

    void Start()
    {
        btn_click.onClick.AddListener(OnBtnItem);
        
    }

    public override void OnInit()
    {
        text_name.text = data.name;
        // The type enum's name serves as the localization key.
        text_stage.text = GameCore.LocalizationMgr.GetText(data.type.ToString());
        head.SetData(data.icon);
        // Shows member count over cap, e.g. 12 and 30 give "12/30".
        text_people_num.text = $"{data.memberCount}/{data.memberLimit}";
        text_club_trophy.text = data.trophy.ToString();
    }

}
