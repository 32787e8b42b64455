/*
 * Handles camera collision and see-through. ValidateDist sphere-casts from in front of the look
 * point back along LookDir against the building layer, shortens the view distance on a hit and
 * eases it back out afterwards. CheckOverlapObjects hides the focus unit when the camera is almost
 * on top of it and moves nearby units to layer 31, restoring their recorded layers once they leave
 * the cast. Clear restores every layer and drops the cut distance.
 */
using UnityEngine;

namespace HotUpdate {

    public class CameraPhysics {

        /// <summary>
        /// DISTANCE is the near-camera range for hiding, RADIUS the sphere radius of both casts.
        /// </summary>
        private const float DISTANCE = 0.7f;
        private const float RADIUS = 0.5f;
        private const float DIAMETER = 0.7f;

        private Ray ray;
        private RaycastHit hit;

        private LayerMask buildingLayerMask;
        private LayerMask unitsLayerMask;
        private LayerMask hideLayerMask;

        /// <summary>
        /// Transforms moved to layer 31, each with the layer it had before.
        /// </summary>
        private readonly System.Collections.Generic.List<LayerInfo> overlapObjects;

        private readonly MainCamera camera;
        private readonly CameraData data;

        /// <summary>
        /// Tracks whether the focus body is on layer 31 so its layer is only set on changes.
        /// </summary>
        private bool hideFocusUnit;

        //摄像机被切进去的距离。-1=没有被切
        public float CuttedDist { get; private set; } = -1;

        private float dist;
        /// <summary>
        /// SmoothDamp velocity shared by both easing branches in ValidateDist.
        /// </summary>
        private float velocity;

        public CameraPhysics(MainCamera camera) {
            this.camera = camera;
            this.data = camera.Data;

            this.ray = new Ray();
            this.hit = new RaycastHit();

            overlapObjects = new System.Collections.Generic.List<LayerInfo>();
            // Building layer 15, hidden layer 31, unit layers 21, 22, 23, 25 and 26.
            this.buildingLayerMask = 1 << 15;
            this.hideLayerMask = 1 << 31;
            this.unitsLayerMask = (1 << 21) | (1 << 22) | (1 << 23) | (1 << 25) | (1 << 26);
        }

        public void Clear() {
            for (int i = this.overlapObjects.Count - 1; i >= 0; i--) {
                this.ResetLayer(this.overlapObjects[i]);
            }
            this.overlapObjects.Clear();
            this.ResetFocusUnitLayer();
            this.CuttedDist = -1;
        }

        public void ResetFocusUnitLayer() {
            this.hideFocusUnit = false;
            if (this.camera.FocusUnit != null && this.camera.FocusUnit.Body != null) {
                this.camera.FocusUnit.Body.SetLayer(this.camera.FocusUnit.DefaultLayer);
            }
        }

        /// <summary>
        /// Returns the view distance to use; a disabled camera or non-main data clears the cut and
        /// returns lookDist.
        /// </summary>
        public float ValidateDist(CameraData data) {
            if (!this.camera.Enabled || !data.IsMain) {
                this.CuttedDist = -1;
                return data.lookDist;
            }

            // The ray starts 1 unit in front of the look point and runs back toward the camera for
            // lookDist plus that unit; a hit at 5 gives a distance of 4.5.
            this.ray.origin = data.lookPos + data.LookDir * 1;
            this.ray.direction = -data.LookDir;

            if (Physics.SphereCast(this.ray, RADIUS, out this.hit, data.lookDist + 1f, (int)this.buildingLayerMask)) {
                this.dist = this.hit.distance - RADIUS;

                // The first hit snaps; a receding obstacle, more than 0.05 farther, eases out over
                // about 0.2 s and flags Validating; a closer one snaps in at once.
                if (this.CuttedDist < 0) {
                    this.CuttedDist = this.dist;
                } else if (this.CuttedDist < this.dist - 0.05f) {
                    this.CuttedDist = Mathf.SmoothDamp(this.CuttedDist, this.dist, ref this.velocity, 0.2f);
                    data.Validating = true;
                } else {
                    this.CuttedDist = this.dist;
                }
                return this.CuttedDist;
            } else if (this.CuttedDist > 0) {
                if (this.CuttedDist < data.lookDist - 0.05f) {
                    this.CuttedDist = Mathf.SmoothDamp(this.CuttedDist, data.lookDist, ref this.velocity, 0.2f);
                    data.Validating = true;
                    return this.CuttedDist;
                }
                this.CuttedDist = -1;
            }

            return data.lookDist;
        }

        public void CheckOverlapObjects() {
            // Casts from 0.7 in front of the camera back toward it, covering the space right
            // around the camera.
            this.ray.origin = this.camera.CameraTrans.position + data.LookDir * DISTANCE;
            this.ray.direction = -data.LookDir;

            if (this.camera.FocusUnit != null) {
                // Within 0.7 of the focus point the focus body moves to layer 31, and returns to
                // its default layer when the camera moves away.
                if (Vector3.Distance(this.camera.CameraTrans.position, this.camera.FocusPosition + MainCamera.FOCUSE_OFFSET) <= DISTANCE) {
                    if (!hideFocusUnit) {
                        hideFocusUnit = true;
                        this.camera.FocusUnit.Body.SetLayer(31);
                    }
                } else if (hideFocusUnit) {
                    hideFocusUnit = false;
                    this.camera.FocusUnit.Body.SetLayer(this.camera.FocusUnit.DefaultLayer);
                }
            }

            RaycastHit[] hits = new RaycastHit[16];
            int length = 0;
            if (this.overlapObjects.Count > 0) {
                // First restores hidden objects the layer-31 cast no longer hits, walking
                // backwards so RemoveAt keeps indices valid.
                length = Physics.SphereCastNonAlloc(this.ray, RADIUS, hits, DISTANCE, (int)this.hideLayerMask);
                if (length == 0) {
                    for (int i = this.overlapObjects.Count - 1; i >= 0; i--) {
                        this.ResetLayer(this.overlapObjects[i]);
                    }
                    this.overlapObjects.Clear();
                } else {
                    for (int i = this.overlapObjects.Count - 1; i >= 0; i--) {
                        bool canRemove = true;
                        for (int j = 0; j < length; j++) {
                            if (hits[j].transform == this.overlapObjects[i].transform) {
                                canRemove = false;
                                break;
                            }
                        }
                        if (canRemove) {
                            this.ResetLayer(this.overlapObjects[i]);
                            this.overlapObjects.RemoveAt(i);
                        }
                    }
                }
            }
            // Then hides units the cast hits on the unit layers, up to 16 per call.
            length = Physics.SphereCastNonAlloc(this.ray, RADIUS, hits, DISTANCE, (int)this.unitsLayerMask);
            if (length > 0) {
                for (int i = 0; i < length; i++) {
                    this.SetLayer(hits[i].transform);
                }
            }
        }

        private void ResetLayer(LayerInfo info) {
            if (info.transform) {
                info.transform.SetLayer(info.layer);
            }
        }

        /// <summary>
        /// Only names made of two '_'-separated parts whose first part gives a positive ToInt are
        /// hidden.
        /// </summary>
        private void SetLayer(Transform transform) {
            var arr = transform.name.Split('_');
            if (arr.Length == 2 && arr[0].ToInt() > 0) {
                LayerInfo info = new LayerInfo(transform);
                this.overlapObjects.Add(info);
                transform.SetLayer(31);
            }
        }

        /// <summary>
        /// Records the layer at construction, before SetLayer moves the object to 31.
        /// </summary>
        private struct LayerInfo {
            public Transform transform;
            public int layer;

            public LayerInfo(Transform trans) {
                this.transform = trans;
                this.layer = trans.gameObject.layer;
            }
        }
    }
}
