/*
 * Pool of cell GameObjects built from one prefab. GetObject pops a pooled instance or creates a
 * new one, and gives a fresh delegate from the delegater factory only to newly created cells.
 * PushPool runs the cell's OnClear and OnUnRegister, then parks the object under a shared hidden
 * parent. It destroys the object instead when the pool is full or not created. Replacing the
 * prefab destroys every pooled instance.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    [Serializable]
    public class LoopScrollPrefabSource
    {
        /// <summary>
        /// 可回收使用的对象池
        /// </summary>
        private Stack<GameObject> pools;

        /// <summary>
        /// Static, so every pool shares one hidden parent; it is fetched lazily from
        /// Container.HideLayer and fetched again if destroyed.
        /// </summary>
        private static Transform HIDE_LAYER;

        [SerializeField]
        public GameObject prefabCell;

        /// <summary>
        /// Zero or negative means there is no limit on pooled objects.
        /// </summary>
        public int poolSize = 50;
        public int initCount = 0;

        public Func<LoopScrollCellItemDelegate> delegater;

        public void SetPrefabCell(GameObject newCell)
        {
            prefabCell = newCell;
            // Pooled objects were made from the old prefab, so the pool is emptied; it stays null
            // until the next GetObject creates it.
            DestroyPool();
        }
        
        public virtual GameObject GetObject()
        {
            return TakeGameObject();
        }

        public void PushPool(GameObject go)
        {
            RestoreGameObject(go);
        }

        public void DestroyPool()
        {
            if (pools != null)
            {
                while (pools.Count > 0)
                {
                    UnityEngine.Object.Destroy(pools.Pop());
                }
                // While the pool is null, cells returned before the next TakeGameObject are
                // destroyed rather than pooled.
                pools = null;
            }
        }

        private GameObject TakeGameObject()
        {
            if (!prefabCell)
            {
                LogUtil.LogError("GetObjectFromPool go is null!");
                return null;
            }

            //初始化
            if (pools == null)
            {
                pools = new Stack<GameObject>();
            }

            if (pools.Count > 0)
            {
                // Pooled objects come back as they are: still under the hidden parent and keeping
                // the delegate set at creation.
                return pools.Pop();
            }
            
            GameObject go = UnityEngine.Object.Instantiate(prefabCell);
            go.name = prefabCell.name;

            // The delegate is attached only at creation, so changing delegater later affects new
            // instances only.
            if (delegater != null)
            {
                var scriptT = go.GetComponent<LoopScrollCellItem>();
                if (scriptT)
                {
                    scriptT.SetDelegate(delegater());
                }
            }

            return go;
        }

        //回收一个元素
        private void RestoreGameObject(GameObject go)
        {
            if (!go) return;
            //可回收的cell
            var item = go.GetComponent<LoopScrollCellItem>();
            if (item)
            {
                // OnClear runs before OnUnRegister.
                item.OnClear();
                item.OnUnRegister();
            }

            if (pools == null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            //或者缓冲池没满
            if (poolSize <= 0 || pools.Count < poolSize)
            {
                pools.Push(go);
                if (!HIDE_LAYER) HIDE_LAYER = Container.HideLayer;
                go.transform.SetParent(HIDE_LAYER);
            }
            else
            {
                go.transform.SetParent(null);
                UnityEngine.Object.Destroy(go);
            }
        }
    }
}
