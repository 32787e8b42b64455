/*
 * Binds four child widgets of a cost item prefab, an icon button and three text labels, to public
 * fields and resolves them once when the component is built.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class AwakenEquipCreatCostItemComponent: ComponentBase{
        [HideInInspector]
        public S3Button prizeIcon;
        [HideInInspector]
        public Text prizeNum;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text actor_Qua;
        /// <summary>
        /// Each child is found by its exact name under the transform, so the prefab hierarchy must
        /// keep these names or the lookup fails.
        /// </summary>
        public AwakenEquipCreatCostItemComponent(Transform transform):base(transform)
        {
            prizeIcon = mTransform.Find("PrizeIcon").GetComponent<S3Button>();
            prizeNum = mTransform.Find("PrizeNum").GetComponent<Text>();
            quaTxt = mTransform.Find("QuaTxt").GetComponent<Text>();
            actor_Qua = mTransform.Find("Actor_Qua").GetComponent<Text>();
        }
    }
}
