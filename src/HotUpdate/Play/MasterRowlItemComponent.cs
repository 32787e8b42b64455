/*
 * Wraps one row item: the constructor hands its Transform to ComponentBase and keeps a GameObject
 * looked up through mTransform.Find in masterRowlItem.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    //界面UI细节
    public class MasterRowlItemComponent : ComponentBase
    {
        [HideInInspector]
        public GameObject masterRowlItem;
        public MasterRowlItemComponent(Transform transform) : base(transform)
        {
            this.masterRowlItem = this.mTransform.Find(@"").gameObject;
        }
    }

    
}
