// Stand-in for Unity: TMPro.TMP_Asset, TMP_FontAsset and TMP_SpriteAsset, the font and sprite assets (blank holders here).
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Asset : ScriptableObject
    {
    }

    public class TMP_FontAsset : TMP_Asset
    {
    }

    public class TMP_SpriteAsset : TMP_Asset
    {
    }
}
