/*
 * Pulses the alpha of the Text component on the same GameObject between opaque and transparent,
 * keeping its original RGB. Alpha is tracked as an integer from 0 to 255 that moves by about Speed
 * units per second and reverses direction at each end. Enabling the component restarts from fully
 * opaque.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class LoopFadeText : MonoBehaviour
    {
        [Range(100, 1000)]
        public int Speed = 200;



        private Text text;
        private Color defaultColor;
        private int alpha;
        private bool revert;
        void Awake()
        {
            text = gameObject.GetComponent<Text>();
            defaultColor = text.color;
        }

        void OnEnable()
        {
            // Only alpha is reset here; revert keeps its last value, so a re-enabled fade may
            // start by rising and be clamped straight back to 255.
            alpha = 255;
        }


        void Update()
        {
            if (!revert)
            {
                // FloorToInt drops the fraction every frame: at Speed 200 and 60 fps the step is
                // floor(3.33) = 3, so one full fade takes 85 frames, about 1.42 s rather than
                // 1.275 s.
                alpha -= Mathf.FloorToInt(Speed * Time.deltaTime);
            }
            else
            {
                alpha += Mathf.FloorToInt(Speed * Time.deltaTime);
            }
            if (alpha > 255)
            {
                alpha = 255;
                revert = false;
            }
            else if (alpha < 0)
            {
                alpha = 0;
                revert = true;
            }
            if (text)
            {
                text.color = new Color(defaultColor.r, defaultColor.g, defaultColor.b, alpha / 255.0f);
            }
        }
    }
}
