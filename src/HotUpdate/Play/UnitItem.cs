/*
 * Item unit that adds only a body at init; InitAnimator adds an animator on demand, at most once.
 */
namespace HotUpdate.Play
{
    public class UnitItem : UnitBase
    {
        protected override void InitComponent()
        {
            body = AddComponent<ItemBody>();
            body.SetLayer(DefaultLayer);
        }

        public void InitAnimator()
        {
            if (animator == null)
            {
                animator = AddComponent<UnitAnimator>();
            }
        }
    }
}
