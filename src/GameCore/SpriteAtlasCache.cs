/*
 * Pairs a sprite atlas, null on construction, with an initially empty dictionary of sprites keyed
 * by string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

#region 资源

namespace GameCore
{
    internal class SpriteAtlasCache
    {
        public SpriteAtlas atlas;
        public Dictionary<string, Sprite> spriteDict;

        public SpriteAtlasCache()
        {
            this.atlas = null;
            spriteDict = new Dictionary<string, Sprite>();
        }
    }
}
#endregion
