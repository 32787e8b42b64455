// Stand-in for Unity: UnityEngine.U2D.SpriteAtlas; a blank atlas gives a blank sprite of the asked name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        internal SpriteAtlas()
        {
        }

        public Sprite GetSprite(string name) => (Sprite)StandIn.Assets.Blank(typeof(Sprite), name);
    }
}
