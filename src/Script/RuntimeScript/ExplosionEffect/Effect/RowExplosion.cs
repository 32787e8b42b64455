/*
 * Clears the unopened, non-border cells in the item's own column, moving outward one row step at a
 * time and pausing briefly after each cell. Play starts PlayCoroutine on the digging manager's
 * MonoBehaviour. GetRowGrids builds one list per step from the RowClear parameter, and it builds
 * all of them before any cell is clicked. The coroutine then waits the configured clear time and
 * publishes GridPropEffectOver.
 */
using Script.RuntimeScript.GameLogic;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using Game;

namespace Script.RuntimeScript.ExplosionEffect.Effect
{
    public class RowExplosion : IExplosion
    {
        public void Play(SpecialEventItem item)
        {
            GContext.container.Resolve<DiggingGameManager>().BaseMono.StartCoroutine(PlayCoroutine(item));
        }
        
        private IEnumerator PlayCoroutine(SpecialEventItem item)
        {
            List<List<GridItem>> targetGridsLayer = GetRowGrids(item);
            if (targetGridsLayer.Where(x => x.Count > 0).Sum(x=>x.Count)>0)
            {
                GContext.Publish(new EventUISound("audio_ui_sanddig_griddispear"));
            }
            for (int i = 0; i < targetGridsLayer.Count; i++)
            {
                List<GridItem> layer = targetGridsLayer[i];
                for (int j = 0; j < layer.Count; j++)
                {
                    layer[j].GridEffectType = GridEffectType.PassiveClear;
                    layer[j].PassiveClick();
                    // The pause comes after each cell rather than after each step, so the total
                    // time grows by about 0.066 seconds for every cell found.
                    yield return new WaitForSeconds(0.066f);
                }
            }
            
            var cfg = GContext.container.Resolve<DiggingGameManager>().DataModel.digActivityConfig;
            yield return new WaitForSeconds(cfg.ClearBlockAniTime);
            GContext.Publish(new GridPropEffectOver(item.Data.PropId));
        }
        
        public List<List<GridItem>> GetRowGrids(SpecialEventItem item)
        {
            if (item.Data.Config.DiggingType is cfg.RowClear)
            {
                //根据层数来获取
                List<List<GridItem>> result = new List<List<GridItem>>();
                var bombLayer = (item.Data.Config.DiggingType as cfg.RowClear).Param;
                // Each step is gathered with a fresh scan of the whole board, so Param steps cost
                // Param full scans.
                for (int i = 0;i<bombLayer;i++)
                {
                    result.Add(GetRowOne(item,i+1));
                }
                return result;
            }
            return null;
        }

        private List<GridItem> GetRowOne(SpecialEventItem item, int value)
        {
            var gridItemList = GContext.container.Resolve<DiggingGameManager>().BroadLogic.GetAllGrids();
            List<GridItem> curRowGrids=new List<GridItem>();
            for (int i = 0; i < gridItemList.Count; i++)
            {
                if (!gridItemList[i].Data.IsBorder && !gridItemList[i].Data.IsOpen 
                    && gridItemList[i].Data.Col == item.Data.ParentGird.Col)
                {
                    // Matches the cells at distance value above and below the parent. With the
                    // parent at (3,5) and value 2, these are (1,5) and (5,5). A position past the
                    // board edge simply finds no cell.
                    if (gridItemList[i].Data.Row == item.Data.ParentGird.Row-value || 
                        gridItemList[i].Data.Row == item.Data.ParentGird.Row+value)
                    {
                        curRowGrids.Add(gridItemList[i]);
                    }
                }
            }
            return curRowGrids;
        }
    }
}
