/*
 * In Awake, perk_tips_item finds its icon under peak1/bg and its text_info label; SetData has an
 * empty body.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class perk_tips_item : MonoBehaviour
{
    Image icon;
    TMP_Text text_des;
    private void Awake()
    {
        icon = transform.Find("peak1/bg/icon").GetComponent<Image>();
        text_des = transform.Find("text_info").GetComponent<TMP_Text>();
    }
    public void SetData(int id)
    {

    }
}
