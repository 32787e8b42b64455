/*
 * Holds references to one player's head icon, name, level, score, rank icon and rank effect in a
 * matching view. Reset looks up each of them by child path in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DuelMatchPlayer : MonoBehaviour
{
    public Image icon_head;
    public TMP_Text text_name;
    public TMP_Text text_level;
    public TMP_Text text_score;
    public Image icon_rank;
    public GameObject fx_ui_matchingPanel_rank;

    void Reset()
    {
        icon_head = transform.Find("btn_head/mask/icon_head").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_level = transform.Find("text_level").GetComponent<TMP_Text>();
        text_score = transform.Find("icon_ticket/text_num").GetComponent<TMP_Text>();
        icon_rank = transform.Find("icon_rank").GetComponent<Image>();
        // Keeps the GameObject rather than a component, so callers can switch the effect on or
        // off.
        fx_ui_matchingPanel_rank = transform.Find("fx_ui_matchingPanel_rank").gameObject;
    }
}
