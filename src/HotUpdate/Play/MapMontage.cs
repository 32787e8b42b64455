/*
 * Plays the switch from the previous map to the new one. The previous map's tiles and fog effect
 * move 320 units back along z, its sky materials fade from opaque white to transparent over 2
 * seconds, and its connect object is hidden. The new map's sky materials fade in over the same
 * time, and its connect and fog objects are shown. GetTransfrom sorts a map's items into tiles,
 * sky materials and the connect and fog transforms for both steps.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MapMontage : Singleton<MapMontage>
    {
        private NewMap map;
        private Vector2 startPos = Vector2.zero;
        private Color transparent = new Color(1f, 1f, 1f, 0f);
        private Color white = Color.white;

        /// <summary>
        /// Both layout steps read map, so they run only after it is stored here; a null map just
        /// clears it.
        /// </summary>
        public void SetMap(NewMap map = null)
        {
            this.map = map;
            if (map != null)
            {
                SetMap1Layout();
                SetMap2Layout();
            }
        }

        public void SetMap1Layout()
        {
            GetTransfrom(map.PreMapAsset.MapItems, out List<Transform> grids, out Transform connect, out Transform fogEffect, out List<Material> skyBox, true);
            // A null list means the previous map had no items, so the fade and the hiding are
            // skipped too.
            if (grids == null)
            {
                return;
            }
            int count = grids.Count;
            if (count > 0)
            {
                for (int i = count - 1; i >= 0; i--)
                {
                    Transform grid = grids[i];
                    Vector3 localPosition = grid.localPosition;
                    localPosition.z -= 320;
                    grid.localPosition = localPosition;
                }
                if (fogEffect != null)
                {
                    Vector3 localPosition = fogEffect.localPosition;
                    localPosition.z -= 320;
                    fogEffect.localPosition = localPosition;
                }
            }
            foreach (Material material in skyBox)
            {
                material.SetColor("_Color", white);
                // The tween's getter always returns the start colour, and the setter writes each
                // interpolated value into the material.
                DOTween.To(
                () => white,
                 (v) =>
                 {
                     material.SetColor("_Color", v);
                 }, transparent, 2f);
            }

            GameObjectUtil.SetActive(connect, false);
        }

        public void SetMap2Layout()
        {
            GetTransfrom(map.MapAsset.MapItems, out List<Transform> grids, out Transform connect, out Transform fogEffect, out List<Material> skyBox);
            foreach (Material material in skyBox)
            {
                material.SetColor("_Color", transparent);
                DOTween.To(
                () => transparent,
                 (v) =>
                 {
                     material.SetColor("_Color", v);
                 }, white, 2f);
            }
            GameObjectUtil.SetActive(connect, true);
            GameObjectUtil.SetActive(fogEffect, true);
        }

        public void Clear()
        {
            map = null;
        }

        /// <summary>
        /// All outputs are null when gameObjects is null; otherwise they start as new lists. Items
        /// on layer 19 count as sky: a "grid_" sky object contributes each child's renderer
        /// material, any other sky object its own, and both are activated and skipped. Other items
        /// are matched as connect, as fog_effect or, unless named BackgroundMask, as an activated
        /// tile.
        /// </summary>
        private void GetTransfrom(Dictionary<int, GameObject> gameObjects, out List<Transform> grids, out Transform connect, out Transform fogEffect,out List<Material> skyBox, bool sort = false)
        {
            if (gameObjects != null)
            {
                grids = new List<Transform>();
                skyBox = new List<Material> ();

                connect = null;
                fogEffect = null;
                GameObject go;
                // Keys are read from 0 to Count - 1, so the dictionary is expected to use
                // consecutive integer keys from zero.
                for (int i = 0, length = gameObjects.Count; i < length; i++)
                {
                    go = gameObjects[i];
                    if (go.layer == 19)
                    {
                        if (go.name.Contains("grid_"))
                        {
                            foreach (Transform child in go.transform)
                            {
                                // Renderer.material returns this renderer's own material instance,
                                // so fading it leaves the shared material asset unchanged.
                                skyBox.Add(child.GetComponent<MeshRenderer>().material);
                            }
                        }
                        else
                        {
                            skyBox.Add(go.GetComponent<MeshRenderer>().material);
                        }
                        GameObjectUtil.SetActive(go, true);
                        continue;
                    }
                    if (go.name.Contains("connect"))
                    {
                        connect = go.transform;
                    }
                    else if (go.name.Contains("fog_effect"))
                    {
                        fogEffect = go.transform;
                    }
                    else if(!go.name.Contains("BackgroundMask"))
                    {
                        grids.Add(go.transform);
                        GameObjectUtil.SetActive(go, true);
                    }
                }
                if (sort)
                {
                    int aPosX;
                    int bPosX;
                    // Orders tiles left to right by local x truncated to int, so x values 1.2 and
                    // 1.8 both compare as 1.
                    grids.Sort(new System.Comparison<Transform>((a, b) =>
                    {
                        aPosX = (int)a.localPosition.x;
                        bPosX = (int)b.localPosition.x;
                        return (aPosX - bPosX);
                    }));
                }
                return;
            }
            grids = null;
            connect = null;
            fogEffect = null;
            skyBox = null;
        }
    }

}
