/*
 * Holds the title and number texts of one airdrop intro entry, found by child name in Reset.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AirdropIntroItem : MonoBehaviour
{
    public TMP_Text text_title;
    public TMP_Text text_num;
    private void Reset()
    {
        text_title = transform.Find("text_title").GetComponent<TMP_Text>();
        text_num = transform.Find("text_num").GetComponent<TMP_Text>();
    }
}
