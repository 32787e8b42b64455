/*
 * Merges the objects in batchList into one static batch rooted at this GameObject, once it has
 * become visible and every mesh under batchList passes the readability check. The Start coroutine
 * polls until batched is set, and OnBecameVisible also tries at once if Start has already run.
 * After StaticBatchingUtility.Combine, CheckCombine looks for a mesh name starting with "Combined
 * Mesh". If it finds one, batched is set, this object's MeshRenderer is destroyed and the
 * component is disabled.
 */
using UnityEngine;
using System.Collections;
using AOT;
namespace HotUpdate.Render
{
    public class StaticBatchComponent : MonoBehaviour
    {
        private const string COMBINED_MESH = "Combined Mesh";

        #region  优化CPU相关
        /// <summary>
        /// Set by Unity's visibility callbacks, which fire only for a Renderer on this GameObject.
        /// </summary>
        private bool visible = false;
        private int updateIndex = 0;

        private void OnBecameVisible()
        {
            visible = true;
            if (!batched && start)
            {
                StaticBatch();
            }
        }

        private void OnBecameInvisible()
        {
            visible = false;
        }

        /// <summary>
        /// Keeps OnBecameVisible from batching before Start has run.
        /// </summary>
        private bool start = false;
        IEnumerator Start()
        {
            start = true;
            while (!batched)
            {
                updateIndex++;
                // On every fifth pass the yield is skipped and a batch is tried if visible, and
                // the next pass yields again. For example, with updateIndex 5 and nothing visible,
                // the loop goes straight to 6 and yields. The loop exits only when batched becomes
                // true, so it keeps polling while any mesh stays unreadable.
                if (updateIndex % 5 != 0)
                {
                    yield return null;
                }
                if (visible)
                {
                    StaticBatch();
                }
            }
        }

        #endregion

        public GameObject[] batchList;

        /// <summary>
        /// If this is already true, Start does not poll, and StaticBatch skips the readability
        /// check but still combines.
        /// </summary>
        public bool batched;

        public void StaticBatch()
        {
            //合批前先检查 防止Mesh Missing
            if (!batched)
            {
                foreach (var batch in batchList)
                {
                    var meshFilters = batch.GetComponentsInChildren<MeshFilter>();
                    foreach (var mf in meshFilters)
                    {
                        if (!CheckReadable(mf.sharedMesh))
                        {
                            // A single failing mesh cancels the whole attempt with nothing
                            // combined; later polls or visibility events try again.
                            return;
                        }
                    }
                }
            }
            //再合批一次
            if (batchList != null)
            {
                // Passing gameObject as the root makes the combined batch relative to this object.
                StaticBatchingUtility.Combine(batchList, gameObject);
                // 合批完成就把这个组件干掉
                if (CheckCombine())
                {
                    batched = true;
                    Destroy(this.gameObject.GetComponent<MeshRenderer>());
                    this.enabled = false;
                }
            }
        }

        //因为StaticBatchingUtility.Combine 即使mesh是不可读的也能合批，但是不能移动和静态更新,所以检查一下
        bool CheckReadable(Mesh mesh)
        {
            // A mesh whose name contains "Combined Mesh" anywhere passes even when not readable,
            // because it is taken as the output of an earlier combine.
            if (mesh.isReadable || mesh.name.IndexOf(COMBINED_MESH, System.StringComparison.Ordinal) > -1)
            {
                return true;
            }
            else
            {
                if (!mesh.isReadable)
                {
                    LogUtil.LogError(mesh.name + " readable false can not static batch");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Success is judged by the first mesh under batchList whose name starts with "Combined
        /// Mesh" (IndexOf == 0). This is stricter than CheckReadable, which accepts the text
        /// anywhere in the name.
        /// </summary>
        bool CheckCombine()
        {
            foreach (var batch in batchList)
            {
                var meshFilters = batch.GetComponentsInChildren<MeshFilter>();
                foreach (var mf in meshFilters)
                {
                    if (mf.sharedMesh.name.IndexOf(COMBINED_MESH, System.StringComparison.Ordinal) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
