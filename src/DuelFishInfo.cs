/*
 * Holds references to a fish icon, a point text and a name text; Reset fills them by child path
 * when the component is reset in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class DuelFishInfo : MonoBehaviour
{
    public Image icon_fish;
    public TMP_Text text_point;
    public TMP_Text text_fish_name;

    void Reset()
    {
        icon_fish = transform.Find("icon_fish").GetComponent<Image>();
        text_point = transform.Find("text_point").GetComponent<TMP_Text>();
        text_fish_name = transform.Find("text_name").GetComponent<TMP_Text>();
    }
}
