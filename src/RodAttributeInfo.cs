/*
 * RodAttributeInfoRoot only holds a list of rows. Each RodAttributeInfo row fills its references
 * in Reset, hides its level-up effect on every enable, and has SetState pick one of three number
 * layouts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RodAttributeInfoRoot : MonoBehaviour
{
    public System.Collections.Generic.List<RodAttributeInfo> rodAttributes =new System.Collections.Generic.List<RodAttributeInfo>();
}

public class RodAttributeInfo : MonoBehaviour
{
    public Image icon;
    public TMP_Text text_name;
    public TMP_Text text_num_before;
    public TMP_Text text_num_after;
    public TMP_Text text_num_max;

    public TMP_Text text_num;

    public GameObject levelup;

    public Button btn;

    private void Reset()
    {
        icon = transform.Find("icon").GetComponent<Image>();
        text_name = transform.Find("text_name").GetComponent<TMP_Text>();
        text_num_before = transform.Find("text_num_before").GetComponent<TMP_Text>();
        // text_num_after is a child of text_num_before, so hiding the before text also hides the
        // after text in the hierarchy.
        text_num_after = transform.Find("text_num_before/text_num_after").GetComponent<TMP_Text>();
        text_num_max = transform.Find("text_num_max").GetComponent<TMP_Text>();
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
        levelup = transform.Find("fx_ui_fishcard_suffixes_levelup").gameObject;
        btn = GetComponent<Button>();
    }

    private void OnEnable()
    {
        // The level-up effect is switched off every time the row is enabled, so it never replays
        // just because the row appears again.
        levelup.SetActive(false);
    }

    public void SetState(int value)
    {
        // State 0 shows the before/after pair, state 1 shows the single number and state 2 shows
        // the max text. Any other value hides all four.
        text_num_before.gameObject.SetActive(value == 0);
        text_num_after.gameObject.SetActive(value == 0);
        text_num.gameObject.SetActive(value == 1);
        text_num_max.gameObject.SetActive(value == 2);
    }
}
