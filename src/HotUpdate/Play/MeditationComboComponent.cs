/*
 * Caches the Image on child Bg and the Text on child Text under the given transform; if either
 * child is missing, the constructor throws.
 */
namespace HotUpdate.Play
{
    public class MeditationComboComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public UnityEngine.UI.Image bg;
        [UnityEngine.HideInInspector] public UnityEngine.UI.Text text;

        public MeditationComboComponent(UnityEngine.Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            text = mTransform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
