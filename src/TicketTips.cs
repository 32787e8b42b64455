/*
 * A tip bubble that hides its own GameObject when the hide button is pressed; callers set its text
 * and move the tips transform to a world position.
 */
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TicketTips : MonoBehaviour
{
    public Button hide;
    public TMP_Text text_info;
    public Transform ticket_tips; 

    void Start()
    {
        hide.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void SetText(string text)
    {
        text_info.text = text;
    }

    public void SetPos(Vector3 pos)
    {
        ticket_tips.position = pos;
    }

}
