/*
 * A drop item gets only a drop-item body on the default layer.
 */
using AOT;

namespace HotUpdate.Play
{
    public class UnitDropItem : UnitBase
    {
        protected override void InitComponent()
        {
            body = this.AddComponent<DropItemBody>();
            body.SetLayer(DefaultLayer);
        }
    }
}
