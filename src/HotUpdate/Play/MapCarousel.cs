/*
 * Keeps a strip of six recycled background tiles, each 34 units wide, laid out around the player's
 * x position. SetMap collects the tiles, the connect object and the fog effect from the map's
 * items and subscribes to the player's position event. Each event recomputes the tile index and
 * re-lays the strip only when the index changes. Clear unsubscribes and drops all references.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MapCarousel : Singleton<MapCarousel>
    {
        private readonly List<Transform> grids = new List<Transform>();

        private IUnitBody body;
        private NewMap map;
        private Vector2 startPos = Vector2.zero;
        private Transform connect;
        private Transform fogEffect;

        private int curIndex = 0;
        private int calculateIndex = 0;
        private bool fogEffectMoveEnabled;
        public void SetMap(NewMap map = null)
        {
            // A null map acts as Clear.
            if (map == null)
            {
                this.map = map;
                Clear();
                return;
            }

            fogEffectMoveEnabled = true;
            // The first map subscribes once. Later maps keep that subscription and only reset the
            // collected transforms before collecting again.
            if (this.map == null)
            {
                this.map = map;
                if (body == null)
                {
                    body = GlobalModule.SelfData.Unit.Body;
                }

                Singleton<EventModule>.Ins.WatchEvent(Events.Self_UpdatePosition, OnSelfUpdatePosition);
            }
            else
            {
                this.map = map;
                grids.Clear();
                connect = null;
                fogEffect = null;
            }

            GetTransform();
            InitLayout();
        }

        public void SetFogEffectMoveEnabled(bool enabled)
        {
            fogEffectMoveEnabled = enabled;
        }

        public void Clear()
        {
            body = null;
            map = null;
            grids.Clear();
            connect = null;
            fogEffect = null;
            fogEffectMoveEnabled = false;
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_UpdatePosition, OnSelfUpdatePosition);
        }

        private void GetTransform()
        {
            Dictionary<int, GameObject> gameObjects = map.MapAsset.MapItems;
            if (gameObjects != null)
            {
                GameObject go;
                // Reads keys 0 to Count - 1, so MapItems is expected to be keyed by consecutive
                // integers from zero. Names are tested in order, so a name containing both "grid_"
                // and "connect" counts as a tile.
                for (int i = 0, length = gameObjects.Count; i < length; i++)
                {
                    go = gameObjects[i];
                    if (go.name.Contains("grid_"))
                    {
                        grids.Add(go.transform);
                    }
                    else if (go.name.Contains("connect"))
                    {
                        connect = go.transform;
                    }
                    else if (go.name.Contains("fog_effect"))
                    {
                        fogEffect = go.transform;
                    }
                }
            }
            else
            {
                LogUtil.LogError($"地图没有物件");
            }
        }
        
        private int CalculateIndex(float x)
        {
            // Floor keeps negative positions in the correct slot: x = 70 gives 2, and x = -1 gives
            // -1 rather than 0.
            return (int)Mathf.Floor(x / 34f);
        }

        private void InitLayout()
        {
            curIndex = CalculateIndex(body.Position2D.x);
            ResetLayout(curIndex);
            GameObjectUtil.SetActive(connect, false);
        }

        private void ResetLayout(int index)
        {
            SetGridPosition(index);
            // Covers slots index - 2 through index + 3: six consecutive slots, one per tile.
            for (int i = 1; i <= 2; i++)
            {
                SetGridPosition(index - i);
            }
            for (int i = 1; i <= 3; i++)
            {
                SetGridPosition(index + i);
            }
            SetFogEffectPosition(index);
        }

        private void SetGridPosition(int index)
        {
            if (grids.Count == 0)
            {
                return;
            }
            // C# % keeps the sign of the left operand, so the result is shifted into 0–5; index -1
            // gives 5. Six consecutive slots therefore use six different tiles, and at least six
            // tiles are needed.
            int mod = index % 6;
            if (mod < 0)
            {
                mod = 6 + mod;
            }
            Transform grid = grids[mod];
            // Places the tile at the centre of its slot; slot 2 sits at startPos.x + 85.
            grid.localPosition = new Vector3(startPos.x + 34f * (index + 0.5f), grid.localPosition.y, grid.localPosition.z);
        }

        private void SetFogEffectPosition(int index)
        {
            if (fogEffectMoveEnabled && fogEffect != null)
            {
                fogEffect.localPosition = new Vector3(startPos.x + (index + 0.5f) * 34f, fogEffect.localPosition.y, fogEffect.localPosition.z);
            }
        }

        private void AOIUpdate(Vector2 pos)
        {
            calculateIndex = CalculateIndex(pos.x);
            if (calculateIndex == curIndex)
            {
                return;
            }
            curIndex = calculateIndex;
            ResetLayout(curIndex);
        }

        private void OnSelfUpdatePosition()
        {
            if (body != null)
            {
                AOIUpdate(body.Position2D);
            }
        }
    }

}
