/*
 * The flag bits 1, 2 and 4 combine; WorldTransform, 7, is all three ORed together.
 */
using System;

namespace HotUpdate.Play
{
    [Flags]
    public enum SyncType
    {
        WorldPosition = 1,
        WorldRotation = 2,
        WorldScale = 4,
        WorldTransform = 7,
    }
}
