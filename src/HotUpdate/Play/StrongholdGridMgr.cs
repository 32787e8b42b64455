/*
 * Owns the grid of stronghold cells and decides which of them hold pooled visuals. Initialize
 * creates one cell per StrongholdData entry. SetBind supplies the view, containers and prefabs
 * that the cells' pools need. UpdateVisibleItems then loads cells that come into the padded
 * viewport and restores those that leave it. Show keeps the loaded cells in drawing order so each
 * new hexagon can be given a sibling index.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class StrongholdGridMgr : AOT.Singleton<StrongholdGridMgr> {
        public override void Initialize() {
            base.Initialize();
            Cells = new List<StrongholdCell>();
            Show = new List<StrongholdCell>();
            // StrongholdData must already be initialised here, since the cell list is built from
            // its Data.
            foreach (var kv in StrongholdData.Ins.Data) {
                StrongholdCell cell = new StrongholdCell();
                cell.Initialize(kv.Value);
                Cells.Add(cell);
            }
        }

        public BaseView view;
        public StrongholdComponent component;
        public RectTransform content;
        public RectTransform viewport;
        public Transform basePoint;
        public GameObject hexagonPrefab;
        public GameObject strongholdPrefab;

        public List<StrongholdCell> Cells { get; private set; }
        public List<StrongholdCell> Show { get; private set; }

        public void Clear() {
            if(Show != null) {
                foreach (var cell in Show)
                    cell.Restore();
                Show.Clear();
            }
        }

        public void SetBind(BaseView view , StrongholdComponent component) {
            this.view = view;
            this.component = component;
            content = component.content.transform as RectTransform;
            viewport = component.viewport.transform as RectTransform;
            basePoint = component.basePoint.transform;
            var tr = component.map.transform;
            hexagonPrefab = tr.Find("Hexagon").gameObject;
            strongholdPrefab = tr.Find("Stronghold").gameObject;
        }
        
        public void UpdateVisibleItems() {
            LoadVisibleItems();
        }

        private void LoadVisibleItems() {
            float height     = viewport.rect.height;
            float width      = viewport.rect.width;

            for (int i = 0; i < Cells.Count; i++) {
                Vector2 itemPos = Cells[i].GetItemPosition();
                // The viewport is widened by 130 scaled units in each dimension, 65 on each side,
                // so cells just off screen are loaded before they appear.
                if (IsInViewport(itemPos,width + 130 * content.localScale.x,height + 130 * content.localScale.x)) {
                    if (!Cells[i].Active) {
                        Cells[i].Load();
                        SetSiblingIndex(Cells[i]);
                    }
                } else {
                    if (Cells[i].Active) {
                        Cells[i].Restore();
                        Show.Remove(Cells[i]);
                    }
                }
            }
            // Runs after every pass, so other is put back at the end of its parent's children
            // whatever was loaded or restored.
            component.other.transform.SetAsLastSibling();
        }

        private bool IsInViewport(Vector2 position , float viewportWidth , float viewportHeight) {
            return position.x > -viewportWidth / 2 && position.x < viewportWidth / 2 && position.y > -viewportHeight / 2 && position.y < viewportHeight / 2;
        }

        private void SetSiblingIndex(StrongholdCell cell) {
            int index = -1;
            Vector2 offset = cell.OffsetCoord;
            for (int i = 0; i < Show.Count; i++) {
                var c = Show[i].OffsetCoord;
                // Show runs back to front. A cell goes before the first shown cell in a lower row,
                // or, in the same row, before a same-parity cell with a higher column, or before a
                // cell of the other parity when the new cell's column is odd; with no match it is
                // appended.
                if (offset.y > c.y || (offset.y == c.y && (((offset.x % 2 == c.x % 2) && offset.x < c.x) || ((offset.x % 2 != c.x % 2) && offset.x % 2 != 0)))) {
                    index = i;
                    // Only the new hexagon's index is set here, and the value used is its position
                    // within Show.
                    cell.SetSiblingIndex(i);
                    break;
                }
            }
            if(index != -1)
                Show.Insert(index, cell);
            else
                Show.Add(cell);
        }
        
        public StrongholdCell GetCell(Vector2 offsetCoord) {
            return Cells.Find(_ => _.OffsetCoord == offsetCoord);
        }

        public StrongholdCell GetCell(int id) {
            return Cells.Find(_ => _.db.id == id);
        }
    }
}
