/*
 * Exposes the Viewport and Content objects of a ScrollView under mTransform as GameObjects;
 * content is found inside viewport's path, so the two must stay nested.
 */
using UnityEngine;
namespace HotUpdate.Play{
    public class DungeonMaterialComponent : ComponentBase {
        [HideInInspector]
        public UnityEngine.GameObject viewport;
        [HideInInspector]
        public UnityEngine.GameObject content;
        public DungeonMaterialComponent(Transform transform) : base(transform) {
            viewport = mTransform.Find("ScrollView/Viewport").gameObject;
            content = mTransform.Find("ScrollView/Viewport/Content").gameObject;
        }
    }
}
