/*
 * Prefab component for a single floating number. It holds a normal and a common text, two sprite
 * slots, and the colour palette that effect subclasses choose from before showing.
 */
using TMPro;
using UnityEngine;

namespace HotUpdate.Play
{
    public class NormalHurtComponent : MonoBehaviour
    {
        public TextMeshProUGUI hurt;
        public TextMeshProUGUI commonHurt;
        public SpriteRenderer attrIcon;
        public SpriteRenderer hurtIcon;

        public Color dodgeColor;
        public Color blockColor;
        public Color criticalColor;
        public Color critColor;
        public Color critHighColor;
        public Color critHighestColor;
        public Color petCasterColor;
        public Color cureColor;
        public Color hurtColor;
        public Color attackColor;
    }
}
