// Stand-in for SuperScrollView: the item templates and the pool of made items that LoopListView2 and LoopGridView share.
// An item prefab is found by name among the view's descendants (on a placeholder prefab, Find makes it under the content),
// kept inactive as the template, and copied under the content; items given back are reused by prefab name.
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    internal sealed class ItemPool<T> where T : MonoBehaviour
    {
        private readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private readonly Dictionary<string, List<T>> free = new Dictionary<string, List<T>>();
        private readonly Dictionary<T, string> prefabNames = new Dictionary<T, string>();

        /// <summary>A free item made from the named prefab, or a new copy of it under the container; null if there is no such prefab.</summary>
        public T Get(Component view, Transform container, string prefabName)
        {
            if (prefabName != null && free.TryGetValue(prefabName, out var list))
            {
                while (list.Count > 0)
                {
                    var reused = list[list.Count - 1];
                    list.RemoveAt(list.Count - 1);
                    if (reused != null)
                    {
                        reused.gameObject.SetActive(true);
                        return reused;
                    }
                }
            }
            var template = Template(view, container, prefabName);
            if (template == null)
            {
                Debug.LogError($"SuperScrollView: no item prefab named '{prefabName}' in {view.name}");
                return null;
            }
            var go = Object.Instantiate(template, container, false);
            go.SetActive(true);
            var item = go.GetComponent<T>();
            if (item == null)
                item = go.AddComponent<T>();
            prefabNames[item] = prefabName;
            return item;
        }

        /// <summary>Gives an item back; it stays shown until Flush unless Get hands it out again.</summary>
        public void Recycle(T item)
        {
            if (item == null || !prefabNames.TryGetValue(item, out var prefabName))
                return;
            if (!free.TryGetValue(prefabName, out var list))
                free[prefabName] = list = new List<T>();
            if (!list.Contains(item))
                list.Add(item);
        }

        /// <summary>Hides the given-back items that were not handed out again.</summary>
        public void Flush()
        {
            foreach (var list in free.Values)
                foreach (var item in list)
                    if (item != null && item.gameObject.activeSelf)
                        item.gameObject.SetActive(false);
        }

        private GameObject Template(Component view, Transform container, string prefabName)
        {
            if (string.IsNullOrEmpty(prefabName))
                return null;
            if (templates.TryGetValue(prefabName, out var template) && template != null)
                return template;
            var found = FindDescendant(view.transform, prefabName) ?? container.Find(prefabName);
            if (found == null)
                return null;
            template = found.gameObject;
            if (template.GetComponent<T>() == null)
                template.AddComponent<T>();
            template.SetActive(false);
            templates[prefabName] = template;
            return template;
        }

        private static Transform FindDescendant(Transform root, string name)
        {
            var queue = new Queue<Transform>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                var t = queue.Dequeue();
                foreach (Transform child in t)
                {
                    if (child.name == name)
                        return child;
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
