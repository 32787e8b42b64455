/*
 * Holds the widgets of one attribute row; Reset, run by the editor when the component is added or
 * reset, fills the public fields from fixed child paths.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FishAttribute : MonoBehaviour
{
    public Button button;
    public Image icon;
    public TMP_Text text_name;
    public TMP_Text text_num_before;
    public TMP_Text text_num_after;
    public TMP_Text text_num_max;

    private void Reset()
    {
        button = GetComponent<Button>();
        icon = transform.Find("bg_attribute/icon").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_num_before = transform.Find("text_num_before").GetComponent<TMP_Text>();
        // Nested under text_num_before, so hiding that text also hides this one.
        text_num_after = transform.Find("text_num_before/text_num_after").GetComponent<TMP_Text>();
        text_num_max = transform.Find("text_num_max").GetComponent<TMP_Text>();
    }
}
