/*
 * Looks up the child objects of one count-prize cell in the slot-machine view and keeps references
 * to them for the view code to fill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;
using Spine.Unity;

namespace HotUpdate.Play
{
    #pragma warning disable 0649
    public class slotCountPrizeComponent : ComponentBase
    {
        /// <summary>
        /// These fields are filled in the constructor rather than in the Inspector, and
        /// HideInInspector keeps them out of the editor.
        /// </summary>
        [HideInInspector] public HotUpdate.UIExtern.S3Button prizeIcon;
        [HideInInspector] public UnityEngine.UI.Image bg;
        [HideInInspector] public UnityEngine.UI.Image quaBg;
        [HideInInspector] public UnityEngine.UI.Image hD;
        [HideInInspector] public UnityEngine.UI.Image mesh;
        [HideInInspector] public UnityEngine.UI.Image gou;
        [HideInInspector] public UnityEngine.UI.Text prizeNum;
        [HideInInspector] public UnityEngine.UI.Text quaTxt;
        [HideInInspector] public UnityEngine.UI.Text actor_Qua;
        [HideInInspector] public UnityEngine.UI.Text count;
        [HideInInspector] public UnityEngine.GameObject slotPropItem;
        [HideInInspector] public UnityEngine.GameObject all;

        /// <summary>
        /// Every path is relative to mTransform. A missing child makes Find return null, and the
        /// chained call then throws a NullReferenceException, so the prefab hierarchy must match
        /// these paths.
        /// </summary>
        public slotCountPrizeComponent(Transform transform) : base(transform)
        {
            prizeIcon = mTransform.Find("SlotPropItem/All/PrizeIcon").GetComponent<HotUpdate.UIExtern.S3Button>();
            bg = mTransform.Find("SlotPropItem/bg").GetComponent<UnityEngine.UI.Image>();
            quaBg = mTransform.Find("SlotPropItem/All/QuaBg").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("SlotPropItem/All/HD").GetComponent<UnityEngine.UI.Image>();
            mesh = mTransform.Find("mesh").GetComponent<UnityEngine.UI.Image>();
            gou = mTransform.Find("gou").GetComponent<UnityEngine.UI.Image>();
            prizeNum = mTransform.Find("SlotPropItem/All/PrizeNum").GetComponent<UnityEngine.UI.Text>();
            quaTxt = mTransform.Find("SlotPropItem/All/QuaTxt").GetComponent<UnityEngine.UI.Text>();
            actor_Qua = mTransform.Find("SlotPropItem/All/Actor_Qua").GetComponent<UnityEngine.UI.Text>();
            count = mTransform.Find("count").GetComponent<UnityEngine.UI.Text>();
            slotPropItem = mTransform.Find("SlotPropItem").gameObject;
            all = mTransform.Find("SlotPropItem/All").gameObject;
        }
    }
}
