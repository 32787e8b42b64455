/*
 * Caches one GameObject that is looked up under the given transform when the component is
 * constructed.
 */
namespace HotUpdate.Play
{
    public class MeditationBoxComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public UnityEngine.GameObject meditationBox;

        public MeditationBoxComponent(UnityEngine.Transform transform) : base(transform)
        {
            meditationBox = mTransform.Find("").gameObject;
        }
    }
}
