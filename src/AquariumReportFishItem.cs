/*
 * Holds the references for one fish row of the aquarium report: fish, rate and egg images, cash
 * and fish name texts, and the player name and head, grouped into fish and player sections.
 */
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;

using UnityEngine.UI;

public class AquariumReportFishItem : MonoBehaviour
{
    [Header("Fish Info")]
    public Transform mask_bg;
    public Image fish_icon;
    public Image icon_rate;
    public Image icon_egg;
    [Header("Cash Info")]
    public GameObject fish_info;
    public TMP_Text text_cash;
    public TMP_Text text_fish_name;
    [Header("Player Info")]
    public GameObject player_info;
    public TMP_Text text_player_name;
    public Head text_player_head;
    public int index;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor; it fills the
    /// serialized fields from fixed child paths, so renaming those children leaves them unset.
    /// </summary>
    private void Reset()
    {
        mask_bg = transform.Find("mask_bg2").GetComponent<Transform>();
        fish_icon = transform.Find("mask_bg2/icon_fish").GetComponent<Image>();
        icon_rate = transform.Find("mask_bg2/icon_rate").GetComponent<Image>();
        icon_egg = transform.Find("mask_bg2/icon_egg").GetComponent<Image>();
        fish_info = transform.Find("fish_info").gameObject;
        text_cash = transform.Find("fish_info/text_cash").GetComponent<TMP_Text>();
        text_fish_name = transform.Find("fish_info/text_name").GetComponent<TMP_Text>();
        player_info = transform.Find("player_info").gameObject;
        text_player_name = transform.Find("player_info/text_name").GetComponent<TMP_Text>();
        text_player_head = transform.Find("player_info/text_name/btn_head").GetComponent<Head>();
    }
}
