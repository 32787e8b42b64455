/*
 * Binds an item prefab's two background images and three labels from fixed child paths, resolved
 * once in the constructor. A missing path makes the constructor throw.
 */
using UnityEngine;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class DungeonWuxingPrizeItemComponent : ComponentBase
    {
        [HideInInspector]public Image bg;
        [HideInInspector]public Image bgOn;
        [HideInInspector]public Text level_Txt;
        [HideInInspector]public Text num1;
        [HideInInspector]public Text num2;
        public DungeonWuxingPrizeItemComponent(Transform transform) : base(transform) { 
            bg = mTransform.Find("Bg").GetComponent<Image>();
            bgOn = mTransform.Find("BgOn").GetComponent<Image>();
            // Level_Txt lies one level down under Icon_Ima, while the other four paths are direct
            // children of the item root.
            level_Txt = mTransform.Find("Icon_Ima/Level_Txt").GetComponent<Text>();
            num1 = mTransform.Find("Num1").GetComponent<Text>();
            num2 = mTransform.Find("Num2").GetComponent<Text>();
        } 
    }
}
