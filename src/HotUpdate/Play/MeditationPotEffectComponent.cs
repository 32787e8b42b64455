/*
 * Holds the one Text child named Text under mTransform, looked up once in the constructor.
 */
namespace HotUpdate.Play
{
    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationPotEffectComponent : ComponentBase
    {
        [HideInInspector] public Text text;

        public MeditationPotEffectComponent(Transform transform) : base(transform)
        {
            text = mTransform.Find("Text").GetComponent<Text>();
        }
    }
}
