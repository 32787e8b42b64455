/*
 * Holds a card's icon image and level text, which Reset fills from the children named icon and
 * text_level when the component is reset.
 */
using cfg;
using DG.Tweening;
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using DG.Tweening.Plugins;
using TMPro;

namespace HotUpdate
{
    public class AquariumCardWeight : MonoBehaviour
    {
        public Image icon;
        public TMP_Text text_level;

        private void Reset()
        {
            icon = transform.Find("icon").GetComponent<Image>();
            text_level = transform.Find("text_level").GetComponent<TMP_Text>();
        }

    }
}
