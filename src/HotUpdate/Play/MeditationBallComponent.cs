/*
 * Holds the Image components of the Icon and High children under the given transform. Both are
 * looked up once, in the constructor.
 */
namespace HotUpdate.Play
{
    public class MeditationBallComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public UnityEngine.UI.Image icon;
        [UnityEngine.HideInInspector] public UnityEngine.UI.Image high;

        public MeditationBallComponent(UnityEngine.Transform transform) : base(transform)
        {
            icon = mTransform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
            high = mTransform.Find("High").GetComponent<UnityEngine.UI.Image>();
        }
    }
}
