/*
 * Clears the unopened, non-border cells around a bomb item in square rings that spread outward,
 * one ring every half second. Play stores the item and starts PlayCoroutine on the digging
 * manager's MonoBehaviour. GetBombGrids builds a position lookup of candidate cells, and
 * GetCellsInLayers cuts it into rings. After the last ring and a configured wait, the coroutine
 * publishes GridPropEffectOver with the item's prop id.
 */
using Script.RuntimeScript.ExplosionEffect;
using Script.RuntimeScript.GameLogic;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using Game;

namespace Script.RuntimeScript.ExplosionEffect.Effect
{
    public class BombExplosion:Script.RuntimeScript.ExplosionEffect.IExplosion
    {
        /// <summary>
        /// Play sets this field, and the coroutine reads it both at its start and when it publishes
        /// the end event. ExplosionManager keeps one instance for every bomb, so the end event
        /// carries the item from the latest Play.
        /// </summary>
        private SpecialEventItem _target;
        public void Play(SpecialEventItem item)
        {
            _target = item;
            GContext.container.Resolve<DiggingGameManager>().BaseMono.StartCoroutine(PlayCoroutine());
        }

        private IEnumerator PlayCoroutine()
        {
            List<List<GridItem>> targetGridsLayer = GetBombGrids(_target);
            // The sound plays only when at least one cell is in range. An item with no unopened
            // neighbours stays silent but still waits and publishes the end event.
            if (targetGridsLayer.Where(x => x.Count > 0).Sum(x=>x.Count)>0)
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_griddispear"));
            }
            for (int i = 0; i < targetGridsLayer.Count; i++)
            {
                List<GridItem> layer = targetGridsLayer[i];
                for (int j = 0; j < layer.Count; j++)
                {
                    layer[j].GridEffectType = GridEffectType.PassiveBomb;
                    layer[j].PassiveClick();
                }
                // This wait follows every ring, including the last, so Param rings take Param
                // times 0.5 seconds before the configured wait starts.
                yield return new WaitForSeconds(0.5f);
            }

            var cfg = GContext.container.Resolve<DiggingGameManager>().DataModel.digActivityConfig;
            yield return new WaitForSeconds(cfg.BombBlockAniTime);
            GContext.Publish(new GridPropEffectOver(_target.Data.PropId));
        }


        private List<List<GridItem>> GetBombGrids(SpecialEventItem item)
        {
            if (item.Data.Config.DiggingType is cfg.BombClear)
            {
                //获取炸弹范围
                //根据层数来获取
                Dictionary<Vector2Int, GridItem> gridsDic = new Dictionary<Vector2Int,GridItem>();
                var allGrids = GContext.container.Resolve<DiggingGameManager>().BroadLogic.GetAllGrids();
                for (int i = 0; i < allGrids.Count; i++)
                {
                    if (!allGrids[i].Data.IsBorder && !allGrids[i].Data.IsOpen)
                    {
                        // Keys are (Row, Col), so in the ring search x is the row offset and y is
                        // the column offset.
                        Vector2Int pos = new Vector2Int(allGrids[i].Data.Row, allGrids[i].Data.Col);
                        gridsDic[pos] = allGrids[i];
                    }
                }
                var bombLayer = (item.Data.Config.DiggingType as cfg.BombClear).Param;
                Vector2Int center = new Vector2Int(item.Data.ParentGird.Row,item.Data.ParentGird.Col);
                return GetCellsInLayers(center, bombLayer, gridsDic);
            }
            return null;
        }
        
        private List<List<GridItem>> GetCellsInLayers(Vector2Int center, int layers, Dictionary<Vector2Int, GridItem> gridDic)
        {
            List<List<GridItem>> result = new List<List<GridItem>>();
            // Ring k holds the cells whose larger offset from center is exactly k. With layers 2
            // around (4,4), ring 1 checks the 8 cells from (3,3) to (5,5), and ring 2 checks the
            // 16 on the square from (2,2) to (6,6). The center is never included, and positions
            // missing from the lookup are skipped.
            for (int layer = 1; layer <= layers; layer++)
            {
                List<GridItem> currentLayer = new();
                for (int x = -layer; x <= layer; x++)
                {
                    for (int y = -layer; y <= layer; y++)
                    {
                        if (Mathf.Abs(x) == layer || Mathf.Abs(y) == layer)
                        {
                            Vector2Int target = new Vector2Int(center.x + x, center.y + y);
                            if (gridDic.ContainsKey(target))
                            {
                                currentLayer.Add(gridDic[target]);
                            }
                        }
                    }
                }
                result.Add(currentLayer);
            }
            return result;
        }
    }
}
