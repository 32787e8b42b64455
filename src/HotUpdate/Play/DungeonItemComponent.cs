/*
 * Binds one dungeon entry's visuals. The constructor resolves short paths relative to the item's
 * own Transform, so the class can be built over any copy of the item hierarchy. It keeps
 * background, icon and HD images, the name text under Top, and a Cost area with cost, advert and
 * free indicators.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonItemComponent : ComponentBase {
        [HideInInspector]
        public UnityEngine.UI.Image bg;
        [HideInInspector]
        public UnityEngine.UI.Image prizeIcon;
        [HideInInspector]
        public UnityEngine.UI.Image icon;
        [HideInInspector]
        public UnityEngine.UI.Image costIcon;
        [HideInInspector]
        public UnityEngine.UI.Image advertIcon;
        [HideInInspector]
        public UnityEngine.UI.Image hD;
        [HideInInspector]
        public UnityEngine.UI.Text name;
        [HideInInspector]
        public UnityEngine.UI.Text freeTxt;
        [HideInInspector]
        public UnityEngine.UI.Text costNum;
        [HideInInspector]
        public UnityEngine.UI.Text advertNum;
        /// <summary>
        /// A missing node makes Find return null and the constructor throw before the later fields
        /// are set.
        /// </summary>
        public DungeonItemComponent(Transform transform) : base(transform) {
            bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
            prizeIcon = mTransform.Find("Top/PrizeIcon").GetComponent<UnityEngine.UI.Image>();
            icon = mTransform.Find("Icon").GetComponent<UnityEngine.UI.Image>();
            // CostNum and AdvertNum are children of CostIcon and AdvertIcon, so each number moves
            // with its icon.
            costIcon = mTransform.Find("Cost/CostIcon").GetComponent<UnityEngine.UI.Image>();
            advertIcon = mTransform.Find("Cost/AdvertIcon").GetComponent<UnityEngine.UI.Image>();
            hD = mTransform.Find("HD").GetComponent<UnityEngine.UI.Image>();
            name = mTransform.Find("Top/Name").GetComponent<UnityEngine.UI.Text>();
            freeTxt = mTransform.Find("Cost/FreeTxt").GetComponent<UnityEngine.UI.Text>();
            costNum = mTransform.Find("Cost/CostIcon/CostNum").GetComponent<UnityEngine.UI.Text>();
            advertNum = mTransform.Find("Cost/AdvertIcon/AdvertNum").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
