/*
 * Resolves and caches the widgets of an attribute-info panel by fixed child paths, once, in the
 * constructor; other code then reads or writes these public fields directly. The layout has three
 * parallel cells (AttrInfoCell1 to AttrInfoCell3), each with a RaceIma and a PowerValue child, and
 * a ScrollView whose Viewport/Content holds further rows. Every path is resolved from mTransform,
 * so the prefab hierarchy must match these names exactly.
 */
namespace HotUpdate.Play {
    public class ActorAttrInfoComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector only affects what the Unity Inspector shows; every field here is still
        /// public and is filled by the constructor below.
        /// </summary>
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button mask;
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button close_Btn;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image container;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image img;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image raceIma1;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image raceIma2;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image raceIma3;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image viewport;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text powerValue1;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text powerValue2;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text powerValue3;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject attrInfoCell1;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject attrInfoCell2;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject attrInfoCell3;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject scrollView;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject content;
        

        /// <summary>
        /// Transform.Find returns null for a path that does not exist, so a renamed or moved child
        /// makes the chained GetComponent or gameObject call throw during construction. A child
        /// that exists but lacks the requested component leaves its field null instead.
        /// </summary>
        public ActorAttrInfoComponent(UnityEngine.Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            close_Btn = mTransform.Find("Container/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            container = mTransform.Find("Container").GetComponent<UnityEngine.UI.Image>();
            // img sits inside Close_Btn rather than directly under Container.
            img = mTransform.Find("Container/Close_Btn/img").GetComponent<UnityEngine.UI.Image>();
            raceIma1 = mTransform.Find("Container/AttrInfoCell1/RaceIma1").GetComponent<UnityEngine.UI.Image>();
            raceIma2 = mTransform.Find("Container/AttrInfoCell2/RaceIma2").GetComponent<UnityEngine.UI.Image>();
            raceIma3 = mTransform.Find("Container/AttrInfoCell3/RaceIma3").GetComponent<UnityEngine.UI.Image>();
            viewport = mTransform.Find("Container/ScrollView/Viewport").GetComponent<UnityEngine.UI.Image>();
            powerValue1 = mTransform.Find("Container/AttrInfoCell1/PowerValue1").GetComponent<UnityEngine.UI.Text>();
            powerValue2 = mTransform.Find("Container/AttrInfoCell2/PowerValue2").GetComponent<UnityEngine.UI.Text>();
            powerValue3 = mTransform.Find("Container/AttrInfoCell3/PowerValue3").GetComponent<UnityEngine.UI.Text>();
            // These three cell GameObjects are the parents of raceIma1 to raceIma3 and powerValue1
            // to powerValue3 above, and index n always matches cell n.
            attrInfoCell1 = mTransform.Find("Container/AttrInfoCell1").gameObject;
            attrInfoCell2 = mTransform.Find("Container/AttrInfoCell2").gameObject;
            attrInfoCell3 = mTransform.Find("Container/AttrInfoCell3").gameObject;
            scrollView = mTransform.Find("Container/ScrollView").gameObject;
            content = mTransform.Find("Container/ScrollView/Viewport/Content").gameObject;
            
        } 
    }
}
