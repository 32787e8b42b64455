/*
 * Forces this object's UI graphics and renderers onto one sorting order. Start applies the order
 * once, and SetSortingOrder stores a new order and applies it again. Sorder makes each active
 * CanvasRenderer's object sort through a Canvas with overrideSorting. It then takes the layer of
 * the nearest Canvas from this object upward and sets every active child Renderer to the same
 * order and that layer. ScaleParticleSystem separately scales the particle systems under a given
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class UIOrRenderDepth : MonoBehaviour
    {
        public int order;
        public float scale;
        private void Start()
        {
            Sorder();
        }

        private void OnEnable()
        {
        }

        public void SetSortingOrder(int order)
        {
            this.order = order;
            Sorder();
        }

        public void ScaleParticleSystem(GameObject gameObj, float scale)
        {
            bool isChangeRoot = false;
            // Inactive particle systems are scaled too.
            ParticleSystem[] particles = gameObj.GetComponentsInChildren<ParticleSystem>(true);
            int len = particles.Length;
            for (int i = 0; i < len; i++)
            {
                ParticleSystem root = particles[i];
                if (root == null)
                {
                    continue;
                }

                isChangeRoot = true;
                // Multiplies the current local scale, so two calls with 2 leave a factor of 4.
                root.transform.localScale *= scale;
            }

            if (isChangeRoot)
            {
                // Set only if a system was found, and set absolutely rather than multiplied; a
                // ParticleSystem on the root itself has its multiplied scale overwritten here.
                // With scale 2, a child at (1,1,1) becomes (2,2,2) and the root becomes (2,2,1).
                gameObj.transform.localScale = new Vector3(scale, scale, 1f);
            }
        }

        private void Sorder()
        {
            // canvas排序
            CanvasRenderer[] canvasRenderer = GetComponentsInChildren<CanvasRenderer>();
            // The lookup skips inactive objects, so children activated later are not sorted until
            // Sorder runs again.
            if (canvasRenderer != null)
            {
                for (int i = 0; i < canvasRenderer.Length; i++)
                {
                    if (!canvasRenderer[i].TryGetComponent(out Canvas findCanvas))
                    {
                        // A new Canvas gets a GraphicRaycaster so its graphics still receive
                        // clicks, and overrideSorting makes its sortingOrder take effect.
                        findCanvas = canvasRenderer[i].gameObject.AddComponent<Canvas>();
                        canvasRenderer[i].gameObject.AddComponent<GraphicRaycaster>();
                        findCanvas.overrideSorting = true;
                        findCanvas.sortingOrder = order;
                    }
                    else
                    {
                        // 这一步是为了解决显示隐藏的问题,勿删
                        if (findCanvas.transform == transform || findCanvas.overrideSorting)
                        {
                            // An existing Canvas is overwritten only on this object or when it
                            // already overrides sorting; nested canvases that inherit their
                            // sorting are left alone.
                            findCanvas.overrideSorting = true;
                            findCanvas.sortingOrder = order;
                        }
                    }
                }
            }

            // 与上层节点Canvas的层级一致, 若无上层节点Canvas, 赋值为-1
            int parentLayer = SwitchLayerToCanvas();

            // 此处为renderer排序
            // 处理UI, 但不可去掉上一段的处理
            if (TryGetComponent(out CanvasRenderer root))
            {
                if (!gameObject.TryGetComponent(out Canvas selfCanvas))
                {
                    selfCanvas = gameObject.AddComponent<Canvas>();
                }

                selfCanvas.overrideSorting = true;
                selfCanvas.sortingOrder = order;
                gameObject.AddComponent<GraphicRaycaster>();
            }

            // 处理静态模型
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            if (renderers != null && renderers.Length > 0)
            {
                foreach (var t in renderers)
                {
                    t.sortingOrder = order;
                    // A value of -1 means no Canvas was found above, so the renderers' layers stay
                    // as they are.
                    if (parentLayer >= 0)
                    {
                        t.gameObject.layer = parentLayer;
                    }
                }
            }
        }

        /// <summary>
        /// If this object has a CanvasRenderer, Sorder has already given it a Canvas, so that
        /// Canvas is found first and the object's own layer is returned.
        /// </summary>
        private int SwitchLayerToCanvas()
        {
            for (Transform trans = transform; trans; trans = trans.parent)
            {
                Canvas canvas = trans.GetComponent<Canvas>();
                if (canvas)
                {
                    gameObject.layer = canvas.gameObject.layer;
                    return gameObject.layer;
                }
            }

            return -1;
        }
    }
}
