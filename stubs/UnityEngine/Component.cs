// Stand-in for Unity: Component and Behaviour, the base of everything attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transformRef;

        /// <summary>
        /// A Unity component always sits on a GameObject; the base.name fallback is for a component
        /// here that has none.
        /// </summary>
        public override string name
        {
            get => gameObjectRef != null ? gameObjectRef.name : base.name;
            set
            {
                if (gameObjectRef != null)
                    gameObjectRef.name = value;
                else
                    base.name = value;
            }
        }

        public string tag
        {
            get => gameObjectRef.tag;
            set => gameObjectRef.tag = value;
        }

        public bool CompareTag(string tag) => gameObjectRef.CompareTag(tag);

        public T GetComponent<T>() => gameObjectRef.GetComponent<T>();
        public Component GetComponent(Type type) => gameObjectRef.GetComponent(type);
        public Component GetComponent(string type) => gameObjectRef.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => gameObjectRef.TryGetComponent(out component);
        public bool TryGetComponent(Type type, out Component component) => gameObjectRef.TryGetComponent(type, out component);
        public T[] GetComponents<T>() => gameObjectRef.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => gameObjectRef.GetComponents(results);
        public Component[] GetComponents(Type type) => gameObjectRef.GetComponents(type);
        public T GetComponentInChildren<T>() => gameObjectRef.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObjectRef.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObjectRef.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => gameObjectRef.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObjectRef.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectRef.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => gameObjectRef.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObjectRef.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObjectRef.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => gameObjectRef.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => gameObjectRef.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive = false) => gameObjectRef.GetComponentInParent(type, includeInactive);

    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                StandIn.EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObjectRef != null && gameObjectRef.activeInHierarchy;

        /// <summary>
        /// Sets the flag without the EngineLoop notification that the enabled setter sends; Unity
        /// has no such member.
        /// </summary>
        internal void SetEnabledSilently(bool value) => enabledValue = value;
    }
}
