// Stand-in for Unity: UnityEngine.EventSystems.RaycastResult and BaseRaycaster, what lies under a screen point for the event system.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        private GameObject gameObjectValue;

        public GameObject gameObject
        {
            get => gameObjectValue;
            set => gameObjectValue = value;
        }

        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingLayer;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;
        public int displayIndex;

        public bool isValid => module != null && gameObjectValue != null;

        public void Clear() => this = default;

        /// <summary>
        /// Only the name and depth are printed. Unity's RaycastResult.ToString also lists the
        /// module, distance, positions and sorting values.
        /// </summary>
        public override string ToString() => isValid ? $"Name: {gameObjectValue.name}, depth: {depth}" : "";
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> active = new List<BaseRaycaster>();

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority => int.MinValue;

        public virtual int renderOrderPriority => int.MinValue;

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!active.Contains(this))
                active.Add(this);
        }

        protected override void OnDisable()
        {
            active.Remove(this);
            base.OnDisable();
        }
    }
}
