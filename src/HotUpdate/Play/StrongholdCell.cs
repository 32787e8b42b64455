/*
 * Represents one hex tile of the stronghold map: it holds its table row and an optional occupant,
 * turns its offset coordinate into screen positions and cube coordinates, and supplies hex
 * distance and neighbours to the path search. Its visuals come from two static pools: Load takes a
 * hexagon and, when an occupant is set, a stronghold marker, and Restore returns them. Active
 * tracks whether a hexagon is currently held. The colour is remembered so it is applied again on
 * the next Load.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class StrongholdCell {
        public StrongholdInfo info;
        public StrongpointDB   db;
        public bool IsWalkable => db.Walkable;

        private Color color = Color.white;

        List<StrongholdCell> neighbours;

        private Vector2 _offsetCoord;
        /// <summary>
        /// The six unit steps in cube coordinates; each keeps x+y+z at zero, so adding one moves to
        /// an adjacent hex.
        /// </summary>
        protected static readonly Vector3[] _directions = new Vector3[] {
            new Vector3(1, -1, 0), new Vector3(1, 0, -1), new Vector3(0, 1, -1),
            new Vector3(-1, 1, 0), new Vector3(-1, 0, 1), new Vector3(0, -1, 1)
        };
        public Vector2 OffsetCoord {
            get => _offsetCoord;
            set => _offsetCoord = value;
        }
        protected Vector3 CubeCoord => OffsetToCubeCoords(OffsetCoord);

        public bool Active => Hexagon != null;

        private bool playing = false;

        public HexagonItem    Hexagon;
        private StrongholdItem Stronghold;

        private static ObjectPool<HexagonItem>    HexagonPool;
        private static ObjectPool<StrongholdItem> StrongholdPool;
        
        /// <summary>
        /// Parses the row's position string, split on '|', into OffsetCoord and creates the shared
        /// pools on the first call only. The pool callbacks read StrongholdGridMgr.Ins, so SetBind
        /// must have run before any Load.
        /// </summary>
        public virtual void Initialize(StrongpointDB db) {
            this.db   = db;
            var arr   = db.position.ToIntArr('|');
            OffsetCoord = new Vector2(arr[0], arr[1]);
            if (HexagonPool == null)
                HexagonPool = new ObjectPool<HexagonItem>(() => CreateHexagon(), 0, 50, hexagon => hexagon.Destroy(), TakeHexagon, hexagon => hexagon.Restore());
            if (StrongholdPool == null)
                StrongholdPool = new ObjectPool<StrongholdItem>(() => CreateStronghold(), 0, 50, stronghold => stronghold.Destroy(), stronghold => stronghold.Take(), stronghold => stronghold.Restore());
        }

        HexagonItem CreateHexagon() {
            return new HexagonItem(UnityEngine.Object.Instantiate(StrongholdGridMgr.Ins.hexagonPrefab, StrongholdGridMgr.Ins.content));
        }

        void TakeHexagon(HexagonItem hexagon) {
            hexagon.Take(StrongholdGridMgr.Ins.content);
        }

        StrongholdItem CreateStronghold() {
            return new StrongholdItem(UnityEngine.Object.Instantiate(StrongholdGridMgr.Ins.strongholdPrefab, StrongholdGridMgr.Ins.basePoint));
        }

        public void Load() {
            Hexagon = HexagonPool.Take();
            Hexagon.SetPosition(GetLocalPosition());
            Hexagon.LoadIcon(StrongholdGridMgr.Ins.view, db.icon);
            Hexagon.OnClickEvent = OnClick;
            Hexagon.SetColor(color);
            // A marker is placed only if an occupant is set at load time; setting info later has
            // no visible effect until the next Restore and Load.
            if(info != null) {
                Stronghold = StrongholdPool.Take();
                Stronghold.SetParent(StrongholdGridMgr.Ins.basePoint);
                Stronghold.SetPosition(GetMapPosition());
                Stronghold.SetData(StrongholdGridMgr.Ins.view , this.info);
            }
        }

        public void Restore() {
            HexagonPool.Restore(Hexagon);
            Hexagon = null;
            if (Stronghold != null) {
                StrongholdPool.Restore(Stronghold);
                Stronghold = null;
            }
        }

        public void SetColor(Color color) {
            this.color = color;
            if (Hexagon != null)
                Hexagon.SetColor(color);
        }

        public void SetSiblingIndex(int index) {
            Hexagon?.SetSiblingIndex(index);
        }

        /// <summary>
        /// Converts the local grid position into viewport space using the content's x scale and
        /// anchored position; the grid manager tests the result against a centred viewport
        /// rectangle.
        /// </summary>
        public Vector2 GetItemPosition() {
            return GetLocalPosition() * StrongholdGridMgr.Ins.content.localScale.x + StrongholdGridMgr.Ins.content.anchoredPosition;
        }

        public Vector2 GetLocalPosition() {
            // Columns are 115 apart and rows 124 apart, and odd columns are shifted by 62, half a
            // row; for example, (1,2) gives (115, 310).
            return new Vector2(115 * OffsetCoord.x, 124 * OffsetCoord.y + (OffsetCoord.x % 2 == 0 ? 0 : 62));
        }

        public Vector2 GetMapPosition() {
            var position = GetLocalPosition();
            // Raises the marker by the same per-type amount that GetMapOffset returns: 55, 35, 35
            // or 45, and 0 for other types.
            if(db.type == (int)StrongpointCampType.MonsterCamp) {
                position.y += 55;
            }
            else if (db.type == (int)StrongpointCampType.RaceSkyCamp) {
                position.y += 35;
            }
            else if (db.type == (int)StrongpointCampType.RaceCrazyCamp) {
                position.y += 35;
            }
            else if (db.type == (int)StrongpointCampType.SwapCamp) {
                position.y += 45;
            }
            return position;
        }

        public float GetMapOffset() {
            if (db.type == (int)StrongpointCampType.MonsterCamp) {
                return 55;
            }
            else if (db.type == (int)StrongpointCampType.RaceSkyCamp) {
                return 35;
            }
            else if (db.type == (int)StrongpointCampType.RaceCrazyCamp) {
                return 35;
            }
            else if (db.type == (int)StrongpointCampType.SwapCamp) {
                return 45;
            }
            return 0;
        }
        
        protected Vector3 OffsetToCubeCoords(Vector2 offsetCoords) {
            Vector3 cubeCoords = new Vector3();
            cubeCoords.x =  offsetCoords.x;
            // The row is corrected by half the column, rounded by parity; for example, offset
            // (1,0) gives cube x 1, y 0, z -1, and (0,0) gives all zeros.
            cubeCoords.z = -offsetCoords.y - (offsetCoords.x + Mathf.Abs(offsetCoords.x) % 2) / 2f;
            cubeCoords.y = -cubeCoords.x - cubeCoords.z;
            return cubeCoords;
        }

        protected Vector2 CubeToOffsetCoords(Vector3 cubeCoords) {
            return new Vector2() {
                x =  cubeCoords.x,
                y = -(cubeCoords.z + (cubeCoords.x + Mathf.Abs(cubeCoords.x) % 2) / 2)
            };
        }

        public int GetDistance(StrongholdCell other) {
            var a = CubeCoord;
            var b = other.CubeCoord;
            // Hex distance is half the summed cube differences; for example, (0,0) to (1,0) is
            // (1+0+1)/2 = 1.
            return (int)(Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) + Mathf.Abs(a.z - b.z)) / 2;
        }

        public List<StrongholdCell> GetNeighbours() {
            // Neighbours are computed once and cached. Each direction is matched by a linear
            // search over all grid cells, and steps off the map are left out, so edge cells have
            // fewer than six.
            if (neighbours == null) {
                neighbours = new List<StrongholdCell>(6);
                foreach (var direction in _directions) {
                    var coord = CubeCoord + direction;
                    var cell  = StrongholdGridMgr.Ins.Cells.Find(c => c.OffsetCoord == CubeToOffsetCoords(coord));
                    if (cell != null)
                        neighbours.Add(cell);
                }
            }
            return neighbours;
        }

        void OnClick() {
            // Cells with an occupant ignore clicks. For the rest, playing blocks a new bounce
            // until the current down-and-back sequence of two 0.1 s moves calls back and clears
            // it.
            if (info != null)
                return;
            if(playing)
                return;
            playing = true;
            Sequence seq = DOTween.Sequence();
            seq.Append(Hexagon.Root.DOLocalMoveY(-25, 0.1f));
            if(Stronghold != null)
                seq.Join(Stronghold.Root.DOLocalMoveY(-25, 0.1f));
            seq.Append(Hexagon.Root.transform.DOLocalMoveY(0f, 0.1f));
            if (Stronghold != null)
                seq.Join(Stronghold.Root.transform.DOLocalMoveY(0f, 0.1f));
            seq.AppendCallback(() => {
                playing = false;
            });
        }
    }
}
