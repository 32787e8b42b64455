/*
 * Holds a single Image reference for the meditation pointer, resolved once from mTransform when
 * the constructor runs.
 */
namespace HotUpdate.Play
{
    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationPointerComponent : ComponentBase
    {
        [HideInInspector] public Image meditationPointer;

        public MeditationPointerComponent(Transform transform) : base(transform)
        {
            meditationPointer = mTransform.Find("").GetComponent<Image>();
        }
    }
}
