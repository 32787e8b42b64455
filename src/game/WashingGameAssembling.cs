/*
 * Runs the assembling step of the washing minigame. When pressing a part finishes, the part is
 * hidden, lifted by m_BouncingDistance and dropped back with a bounce, and its slot in
 * WashingData.StepItems is set to 1 and saved. When the drop ends with overall progress complete,
 * the game is marked over and a conclusion event is published. SyncGameData rebuilds each part's
 * state from the saved step list.
 */
using DG.Tweening;
using UnityEngine;

namespace game
{
    public class WashingGameAssembling : WashingGameRemove
    {
        protected Transform m_OriginalTransform;
        private LongPressStuffBase m_NewItem;

        /// <summary>
        /// Does not call the base handling. It clears m_CurOperatedItem and keeps the finished part
        /// in m_NewItem so that NewItemFallOff can animate it.
        /// </summary>
        protected override void OperatedItemExecuteOverAction(LongPressStuffBase stuffBase)
        {
            m_Tool.MoveToExhibition();
            m_CurOperatedItem.StopAction();

            m_OriginalTransform = m_CurOperatedItem.transform;
            m_NewItem = m_CurOperatedItem;
            m_CurOperatedItem.gameObject.SetActive(false);
            m_CurOperatedItem = null;
            m_Status = EventWashingActionStatus.Ending;

            // The tween started here finishes on a later frame. So the step record below is
            // written and synced before the completion check in NewItemFallOff runs.
            NewItemFallOff();

            // 记录存档
            int onlyCount = m_OperatedItems.Count;
            // Matches the part by reference to find its slot, since StepItems is kept parallel to
            // m_OperatedItems. A part that is not in the list writes nothing.
            for (int index = 0; index < onlyCount; index++)
            {
                if (stuffBase == m_OperatedItems[index])
                {
                    m_DataManager.WashingData.StepItems[index] = 1;
                    break;
                }
            } 
            m_DataManager.SyncData();
        }

        private void NewItemFallOff()
        {
            // Lifts the part before showing it so that the tween can drop it back to its original
            // height. The collider is disabled so the part stops receiving hits.
            m_NewItem.transform.position = m_NewItem.transform.position + new Vector3(0, m_BouncingDistance, 0);
            m_NewItem.gameObject.SetActive(true);
            m_NewItem.transform.GetComponent<Collider>().enabled = false;
            (m_NewItem as StuffAssembling).RestoreMaterial();
            (m_NewItem as StuffAssembling).StopBreathing();
            var stuff = m_NewItem;
            m_NewItem.transform.DOMoveY(m_NewItem.transform.position.y - m_BouncingDistance, m_BouncingTime)
                .SetEase(Ease.OutBounce).OnComplete(() =>
                {
                    stuff = null;
                    m_Status = EventWashingActionStatus.Ending;

                    // Uses a tolerance just under 1 so that floating-point progress still counts
                    // as complete. Percent and IsOver are saved before the conclusion event goes
                    // out.
                    if (OperatedItemProgress >= 0.999f)
                    {
                        // 装配完成
                        // 数据同步
                        if (m_DataManager != null)
                        {
                            m_DataManager.WashingData.Percent = 1;
                            m_DataManager.WashingData.IsOver = true;
                            m_DataManager.SyncData();
                        }

                        // 游戏结论
                        FishingYachtAct.Publish(new EventWashingConclusionData());
                    }
                });
        }

        protected override void SyncGameData()
        {
            if (m_DataManager == null)
            {
                return;
            }

            EventWashingData washingData = m_DataManager.WashingData;
            bool needSave = false;
            int operatedItemsCount = m_OperatedItems.Count;

            // A blank save (no steps, zero percent, not over) gets one 0 entry per part and is
            // saved, and the parts are left unchanged.
            if (washingData.StepItems.Count == 0 && washingData.Percent == 0 && !washingData.IsOver)
            {
                for (int index = 0; index < operatedItemsCount; index++)
                {
                    washingData.StepItems.Add(0);
                }
                
                needSave = true;
            }
            else
            {
                for (int index = 0; index < operatedItemsCount; index++)
                {
                    // Entries are appended in index order, so a saved list shorter than
                    // m_OperatedItems grows one missing slot at a time. Each part added this way
                    // restarts from zero.
                    if (washingData.StepItems.Count == index)
                    {
                        washingData.StepItems.Add(0);
                        m_OperatedItems[index].SetHaveExecutedTime(0);
                        m_OperatedItems[index].gameObject.SetActive(true);
                        needSave = true;
                        continue;
                    }
                    
                    // Finished parts get the full ConsumeTime and their normal material but are
                    // not reactivated here. Unfinished parts get ConsumeTime scaled by the stored
                    // step value and are shown.
                    if (washingData.StepItems[index] >= 1)
                    {
                        // 装配完成
                        m_OperatedItems[index].SetHaveExecutedTime(m_OperatedItems[index].ConsumeTime); // 已经进行的时间直接设置为本道工序所需要时间
                        (m_OperatedItems[index] as StuffAssembling).RestoreMaterial();
                        (m_OperatedItems[index] as StuffAssembling).StopBreathing();
                    }
                    else
                    {
                        // 装配未完成
                        m_OperatedItems[index].SetHaveExecutedTime(washingData.StepItems[index] * m_OperatedItems[index].ConsumeTime); // 已经进行的时间直接=进度占比*本道工序所需要时间
                        m_OperatedItems[index].gameObject.SetActive(true);
                    }     
                }       
            }
            

            if (needSave)
            {
                m_DataManager.SyncData();
            }
        }

        public override void InitGame(string name)
        {
            base.InitGame(name);
            // Set after base.InitGame, which resets the type to None.
            m_GameType = cfg.EventWashingOperation.Installing;
            m_Status = EventWashingActionStatus.Invalid;
        }
    }
}
