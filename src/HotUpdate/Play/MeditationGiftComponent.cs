/*
 * Caches the Text component of the GiftTxt child under the given transform, looked up once at
 * construction.
 */
namespace HotUpdate.Play
{
    public class MeditationGiftComponent : ComponentBase
    {
        [UnityEngine.HideInInspector] public UnityEngine.UI.Text giftTxt;

        public MeditationGiftComponent(UnityEngine.Transform transform) : base(transform)
        {
            giftTxt = mTransform.Find("GiftTxt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
