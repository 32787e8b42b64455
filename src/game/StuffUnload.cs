/*
 * Unload item that differs from the base only by setting its type to Unload.
 */
using UnityEngine;
namespace game
{
    //卸货
    public class StuffUnload : LongPressStuffBase
    {
        public override void InitStuff()
        {
            base.InitStuff();
            m_Type = EventWashingStuffType.Unload;
        }
    }
}
