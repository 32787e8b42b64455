/*
 * Tracks bundles of loaded asset serials and spawned objects, keyed by area id in mapObjects, and
 * tears them down. Hide removes and releases one entry; Clear releases all entries and drops the
 * dictionary. A released bundle also resets the camera when its camera flag is set.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MapAreaObjects : Singleton<MapAreaObjects>
    {
        /// <summary>
        /// One bundle holds the asset serials it hands back to AssetModule, the GameObjects it
        /// destroys and the area record whose id it is stored under.
        /// </summary>
        private class MapObject
        {
            private bool autoRemove;
            private bool camera;
            private List<int> sers;
            private List<GameObject> objects;
            private MapAreaObjectDB db;

            public MapObject(MapAreaObjectDB db)
            {
                this.db = db;
                sers = new List<int>();
                objects = new List<GameObject>();
            }

            public void PushSer(int ser)
            {
                sers.Add(ser);
            }

            public void Release()
            {
                // autoRemove is cleared first, so a later OnTweenComplete on this released bundle
                // does not call Hide.
                autoRemove = false;
                for (int i = sers.Count - 1; i >= 0; i--)
                {
                    Singleton<AssetModule>.Ins.Release(sers[i]);
                }
                for (int i = objects.Count - 1; i >= 0; i--)
                {
                    Object.Destroy(objects[i]);
                }
                if (camera)
                {
                    Singleton<CameraManager>.Ins.Reset();
                }
                sers = null;
                objects.Clear();
                objects = null;
                db = null;
                camera = false;
            }

            private void OnTweenComplete()
            {
                if (autoRemove)
                {
                    Singleton<MapAreaObjects>.Ins.Hide(db.id);
                }
            }
        }
        
        private Dictionary<int, MapObject> mapObjects;

        public void Clear()
        {
            if (mapObjects != null)
            {
                foreach (var item in mapObjects)
                {
                    item.Value.Release();
                }
                mapObjects = null;
            }
        }

        public void Hide(int id)
        {
            if (mapObjects != null && mapObjects.TryGetValue(id, out MapObject obj))
            {
                // The entry is removed before Release, so a repeated Hide for the same id finds
                // nothing.
                mapObjects.Remove(id);
                obj.Release();
            }
        }
    }
}
