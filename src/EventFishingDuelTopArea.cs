/*
 * Holds inspector-assigned references for the duel's top bar: the player's progress bar, and for
 * each side the points text, gain animation and text, head icon, chat bubble and name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventFishingDuelTopArea : MonoBehaviour
{
    public Image bar_myself;
    public TMP_Text text_point_myself;
    public Animation anim_myself;
    public TMP_Text text_add_myself;

    public TMP_Text text_point_enermy;
    public Animation anim_enermy;
    public TMP_Text text_add_enermy;

    public Image icon_head_myself;
    public Image icon_head_enermy;

    public GameObject bubble_chat_myself;
    public TMP_Text text_chat_myself;

    public GameObject bubble_chat_enermy;
    public TMP_Text text_chat_enermy;

    public TMP_Text text_name_myself;
    public TMP_Text text_name_enermy;
}
