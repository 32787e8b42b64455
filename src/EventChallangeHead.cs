/*
 * Exposes a head entry's rect, icon, animation and bg_head_myself object.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventChallangeHead : MonoBehaviour
{
    public RectTransform rectTransform;
    public Image icon_head;
    public Animation headAni;
    public GameObject bg_head_myself;
}
