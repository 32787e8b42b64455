/*
 * Looks up the child objects of one meridian equipment entry once, when it is constructed, and
 * keeps their button, image and text components in public fields for other code to fill in. Each
 * path is relative to the entry's own transform. Transform.Find returns null for a missing child,
 * so a renamed or removed child makes the constructor throw a NullReferenceException instead of
 * leaving the field null.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 经脉装备子项物体绑定
    /// </summary>
    public class MeridianEquipItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button prizeIcon;
        [HideInInspector] public Image select;
        [HideInInspector] public Image gou;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text level;
        [HideInInspector] public Text prizeNum;
        [HideInInspector] public Text quaTxt;
        [HideInInspector] public Text actor_Qua;
    
        public MeridianEquipItemComponent(Transform transform) : base(transform)
        {
            prizeIcon = mTransform.Find("PrizeIcon").GetComponent<S3Button> ();
            select = mTransform.Find("select").GetComponent<Image> ();
            // The path runs through select, so gou is a child of the select image and not a direct
            // child of the entry.
            gou = mTransform.Find("select/gou").GetComponent<Image> ();
            hD = mTransform.Find("HD").GetComponent<Image> ();
            level = mTransform.Find("level").GetComponent<Text> ();
            prizeNum = mTransform.Find("PrizeNum").GetComponent<Text> ();
            quaTxt = mTransform.Find("QuaTxt").GetComponent<Text> ();
            actor_Qua = mTransform.Find("Actor_Qua").GetComponent<Text> ();
        
        }
    }
}
