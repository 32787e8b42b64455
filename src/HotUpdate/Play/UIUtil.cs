/*
 * Small UI helpers: map a WuXingType value to its icon file name, parse an integer that follows a
 * field tag in an underscore-separated string, and set a SpriteRenderer's sprite from the common
 * atlas.
 */
using HotUpdate;
using UnityEngine;
using HotUpdate.UI;
using AOT;

namespace HotUpdate.Play
{
    public static class UIUtil
    {
        public static string GetAttrIcon(int at)
        {
            // Values outside the five listed WuXingType cases give an empty string.
            return at switch
            {
                (int)WuXingType.Jin => "attr_gold.png",
                (int)WuXingType.Mu => "attr_mu.png",
                (int)WuXingType.Tu => "attr_tu.png",
                (int)WuXingType.Shui => "attr_water.png",
                (int)WuXingType.Huo => "attr_fire.png",
                _ => string.Empty,
            };
        }

        public static int ExtractValue(string input, string field)
        {
            // Takes the digits after field up to the next underscore or the end: for
            // "lv_12_star_3" and field "star_" the start is 6 + 5 = 11, no later underscore
            // exists, so it parses "3"; field "lv_" gives "12". int.Parse throws FormatException
            // on non-numeric text.
            int fieldIndex = input.IndexOf(field) + field.Length;
            int endIndex = input.IndexOf("_", fieldIndex);
            return int.Parse(endIndex >= 0 ? input.Substring(fieldIndex, endIndex - fieldIndex) : input.Substring(fieldIndex));
        }

        public static void SetSpriteRenderer(GameObject go, string spriteName)
        {
            // Does nothing if the object is destroyed or has no SpriteRenderer.
            if(!go) return;
            if (!go.TryGetComponent(out SpriteRenderer sr)) return;
            sr.sprite = UIAtlas.Ins.GetCommonSprite(spriteName);
        }
        
        public static void SetSpriteRenderer(SpriteRenderer sr, string spriteName)
        {
            if(!sr) return;
            sr.sprite = UIAtlas.Ins.GetCommonSprite(spriteName);
        }
    }
}
