using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using Script.RuntimeScript.GameLogic;
using Script.RuntimeScript.model.Data;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Script.RuntimeScript
{
    /// <summary>
    /// The sand-digging board: it builds the stage from the model (the board's backing tiles, the
    /// sand cells, the props to find in the task box and the props buried under the cells), keeps
    /// the built objects, and plays the game's rules: a prop whose cells are all dug out comes up,
    /// and the stage is passed once every prop has come up.
    /// </summary>
    public class GameBroadLogic
    {
        private readonly List<GameObject> loaded = new List<GameObject>();
        private readonly List<GridItem> grids = new List<GridItem>();
        private readonly List<PropItem> props = new List<PropItem>();
        private readonly List<GridPropItem> gridProps = new List<GridPropItem>();
        private CompositeDisposable events;

        private static DiggingGameManager Manager => GContext.container.Resolve<DiggingGameManager>();

        public List<GridItem> GetAllGrids() => grids;

        /// <summary>Instantiates the prefab at address under parent and keeps it as part of the board.</summary>
        public async Task<GameObject> LoadGameObject(string address, Transform parent)
        {
            if (string.IsNullOrEmpty(address))
                return null;
            var go = await Addressables.InstantiateAsync(address, parent).Task;
            if (go != null)
                loaded.Add(go);
            return go;
        }

        public void InitEvent()
        {
            ClearEvent();
            events = new CompositeDisposable();
            GContext.OnEvent<EventGridClick>().Subscribe(OnGridClick).AddTo(events);
            GContext.OnEvent<GridPropEffectOver>().Subscribe(OnPropEffectOver).AddTo(events);
        }

        public void ClearEvent()
        {
            events?.Dispose();
            events = null;
        }

        /// <summary>The board's backing tiles (checker-board rows by their id).</summary>
        public void BuildBroadBack()
        {
            var parent = Manager.BroadContainer?.transform;
            foreach (var data in Manager.DataModel.GetAllBroadData() ?? new BroadData[0])
            {
                var row = Manager.TableData.TbDiggingCheckerBoardList.GetOrDefault(data.ID);
                if (row == null)
                    continue;
                _ = Place(row.GenericName, parent, data.LocalPos);
            }
        }

        /// <summary>The sand cells; the ones already dug out stay hidden.</summary>
        public void BuildGrid()
        {
            var parent = Manager.GridContainer?.transform;
            foreach (var data in Manager.DataModel.GetAllGridData() ?? new GridData[0])
            {
                var row = Manager.TableData.TbDiggingCheckerBoardList.GetOrDefault(data.ID);
                var go = row != null ? new GameObject(row.GenericName) : new GameObject("Grid");
                go.transform.SetParent(parent, false);
                go.transform.localPosition = data.LocalPos;
                var item = go.AddComponent<GridItem>();
                item.Data = data;
                go.SetActive(data.IsBorder || !data.IsOpen);
                grids.Add(item);
                loaded.Add(go);
                if (row != null)
                    _ = Place(row.GenericName, go.transform, Vector3.zero);
            }
        }

        /// <summary>The props to find, shown in the task box (already found ones marked).</summary>
        public void BuildProp()
        {
            var parent = Manager.PropContainer?.transform;
            var found = new List<int>(Manager.DataModel.GetAllPassIds());
            foreach (var data in Manager.DataModel.GetAllPropData() ?? new PropData[0])
            {
                data.IsOk = found.Remove(data.PropId);
                var config = Manager.TableData.TbDiggingItemList.GetOrDefault(data.PropId);
                var go = new GameObject(config?.ItemBoxResource ?? "Prop");
                go.transform.SetParent(parent, false);
                go.transform.localPosition = data.LocalPos;
                var item = go.AddComponent<PropItem>();
                item.Data = data;
                props.Add(item);
                loaded.Add(go);
                if (config != null)
                    _ = Place(config.ItemBoxResource, go.transform, Vector3.zero);
            }
        }

        /// <summary>
        /// Buries this stage's props: each under the cells of its footprint, from the layout the
        /// model picked; props already found are not buried again.
        /// </summary>
        public void BuildTempProp()
        {
            var parent = Manager.GridPropContainer?.transform;
            var found = new List<int>(Manager.DataModel.GetAllPassIds());
            var temps = Manager.DataModel.GetOnePropTempData();
            if (temps == null)
                return;
            float delay = 0f;
            foreach (var temp in temps)
            {
                var data = temp.ConfigData;
                if (data == null)
                    continue;
                if (data.Config == null)
                    data.Init(temp.PropId, temp.x, temp.y);
                data.ParentGird = Manager.DataModel.GetGridData(temp.x, temp.y);
                int rows = data.TempArr?.GetLength(0) ?? data.PropRows;
                int cols = data.TempArr?.GetLength(1) ?? data.PropColumns;
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        if (data.TempArr != null && data.TempArr[r, c] == 0)
                            continue;
                        var grid = Manager.DataModel.GetGridData(temp.x + r, temp.y + c);
                        if (grid == null)
                            continue;
                        grid.PropId = data.PropId;
                        grid.ConfigData = data;
                        data.AddGrid(grid);
                    }
                }
                var target = props.FirstOrDefault(p => p.Data.PropId == data.PropId && !p.Data.IsOk);
                if (target != null)
                    data.SetTargetPropItem(target);
                if (found.Remove(data.PropId))
                {
                    data.AlreadyOpen = true;
                    continue;
                }
                _ = PlaceGridProp(data, parent, data.ParentGird != null ? data.ParentGird.LocalPos : new Vector3(temp.x, temp.y, 0f), delay);
                delay += 0.1f;
            }
        }

        /// <summary>A cell was dug out: digging out the last cell over a prop is a big dig.</summary>
        private void OnGridClick(EventGridClick e)
        {
            var prop = e.Data.ConfigData;
            if (prop != null && !prop.AlreadyOpen && prop.IsCanOpen())
                e.IsBigDig = !e.PassiveClick;
            Manager.DataModel.SaveAll();
        }

        /// <summary>A prop has come up and flown to the task box: once all have, the stage is passed.</summary>
        private void OnPropEffectOver(GridPropEffectOver e)
        {
            var target = props.FirstOrDefault(p => p.Data.PropId == e.propId && !p.Data.IsOk);
            if (target == null)
                return;
            target.Data.IsOk = true;
            Manager.DataModel.AddProp(e.propId);
            if (props.All(p => p.Data.IsOk))
                Manager.DataModel.PassClamp();
            else
                Manager.DataModel.SaveAll();
        }

        /// <summary>Brings up each buried prop whose cells have all been dug out.</summary>
        public void Update()
        {
            foreach (var item in gridProps)
            {
                var data = item != null ? item.Data : null;
                if (data == null || data.AlreadyOpen)
                    continue;
                if (data.IsCanOpen())
                    item.PlayEffect(false);
            }
        }

        /// <summary>Takes the board down: its events end and every built object is destroyed.</summary>
        public void Reset()
        {
            ClearEvent();
            foreach (var go in loaded)
            {
                if (go != null)
                    UnityEngine.Object.Destroy(go);
            }
            loaded.Clear();
            grids.Clear();
            props.Clear();
            gridProps.Clear();
        }

        /// <summary>A buried prop: its grid resource's prefab, which holds the prop's GridPropItem.</summary>
        private async Task PlaceGridProp(GridPropData data, Transform parent, Vector3 localPos, float delay)
        {
            var go = await LoadGameObject(data.Config?.ItemGridResource, parent);
            if (go == null)
                return;
            go.transform.localPosition = localPos;
            var item = go.GetComponent<GridPropItem>();
            gridProps.Add(item);
            item.Init(data, delay);
        }

        private async Task Place(string address, Transform parent, Vector3 localPos)
        {
            var go = await LoadGameObject(address, parent);
            if (go != null)
                go.transform.localPosition = localPos;
        }
    }
}
