/*
 * Caches the four Text labels of one attribute row, looked up once in the constructor: a name and
 * three value cells, all direct children of the row's transform.
 */
namespace HotUpdate.Play {
    public class ActorAttrItemComponent : ComponentBase
    {
        
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text attrName;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text attrValueCell1;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text attrValueCell2;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text attrValueCell3;
        

        public ActorAttrItemComponent(UnityEngine.Transform transform) : base(transform)
        {
            attrName = mTransform.Find("AttrName").GetComponent<UnityEngine.UI.Text>();
            // The three value cells are found by name, so a row prefab missing any of them makes
            // its Find return null and construction throw.
            attrValueCell1 = mTransform.Find("AttrValueCell1").GetComponent<UnityEngine.UI.Text>();
            attrValueCell2 = mTransform.Find("AttrValueCell2").GetComponent<UnityEngine.UI.Text>();
            attrValueCell3 = mTransform.Find("AttrValueCell3").GetComponent<UnityEngine.UI.Text>();
            
        } 
    }
}
