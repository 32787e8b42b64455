/*
 * Holds the widgets of one attribute row (icon, name, description, current value and maximum),
 * each found by a child path under this object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AttributeTips : MonoBehaviour
{
    public Image icon;
    public TMP_Text text_name;
    public TMP_Text text_info;
    public TMP_Text curValue;
    public TMP_Text max;
    /// <summary>
    /// Unity calls Reset in the editor; each path must exist, or GetComponent on a null Find result
    /// throws.
    /// </summary>
    public void Reset()
    {
        icon = transform.Find("icon_attribute").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_info = transform.Find("text_info").GetComponent<TMP_Text>();
        curValue = transform.Find("current/text_num").GetComponent<TMP_Text>();
        max = transform.Find("max/text_num").GetComponent<TMP_Text>();
    }
}
