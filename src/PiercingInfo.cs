/*
 * Shows only the effect at index and hides every other entry in fxInfo. An index outside the array
 * hides all of them.
 */
using TMPro;
using UnityEngine;

public class PiercingInfo : MonoBehaviour
{
    public GameObject[] fxInfo;
    public TMP_Text[] textBlood;

    public void Show(int index)
    {
        fxInfo[0].SetActive(false);
        for (int i = 0; i < fxInfo.Length; i++)
        {
            fxInfo[i].SetActive(i == index);
        }
    }

}
