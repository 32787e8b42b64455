/*
 * Unity component that holds the combo display's count and damage texts, their normal and common
 * label variants, and the fill image that ComboHurtEffect drives.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ComboHurtComponent : MonoBehaviour
    {
        public TextMeshProUGUI hurtCount;
        public TextMeshProUGUI hurtNum;
        public TextMeshProUGUI hurtCountLabel;
        public TextMeshProUGUI commonHurtCountLabel;
        public TextMeshProUGUI hurtNumLabel;
        public TextMeshProUGUI commonHurtNumLabel;
        public Image processImg;
    }
}
