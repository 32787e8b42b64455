/*
 * Holds public references to a perk tip's parts, which ReviewNewRod.ShowPeark moves, fills and
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class perk_tips_2 : MonoBehaviour
{
    public Image icon;
    public Image bg;
    public TMP_Text text_name;
    public TMP_Text text_info;
    public GameObject lockIcon;
    public TMP_Text text_lock;
}
