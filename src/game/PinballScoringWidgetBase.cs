/*
 * Base for the pinball scoring targets. It holds a bonus type that subclasses set in Start, a
 * Number value, a tip-text hook and two physics materials. The material methods swap the
 * rigidbody's shared material and do nothing when either reference is null.
 */
using UnityEngine;

namespace game
{
    public class PinballScoringWidgetBase : MonoBehaviour
    {
        public Rigidbody2D Rigidbody2D;
        public PhysicsMaterial2D ValidMaterial;
        public PhysicsMaterial2D InvalidMaterial;
        protected EventPinballBonusType m_BonusType;

        public EventPinballBonusType BonusType => m_BonusType;

        /// <summary>
        /// Subclasses format this value in GetTip; the score widget also overwrites it from events.
        /// </summary>
        public int Number = 5;

        public virtual string GetTip()
        {
            return "";
        }

        public void ResetValidMaterial()
        {
            if (Rigidbody2D != null && ValidMaterial != null)
            {
                Rigidbody2D.sharedMaterial = ValidMaterial;
            }
        }

        public void SetInvalidMaterial()
        {
            if (Rigidbody2D != null && InvalidMaterial != null)
            {
                Rigidbody2D.sharedMaterial = InvalidMaterial;
            }
        }
    }
}
