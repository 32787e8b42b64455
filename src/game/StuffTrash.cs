/*
 * Trash that flies into a cleaner. Each frame while running, it measures its distance to the
 * cleaner's OperatingPoint. Once within range, it tweens toward that point, turns to face it,
 * shrinks, and deactivates itself when the move ends. It reports to the completion callback, marks
 * itself Ending and stops running, so the pickup fires once. SetCleaner supplies the cleaner,
 * range, duration and callback, and nothing happens without a cleaner.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

namespace game
{
    //垃圾
    public class StuffTrash : LongPressStuffBase
    {
        private float m_DisappearTime = 0.1f;
        /// <summary>
        /// Starts true, so checking begins as soon as a cleaner is set.
        /// </summary>
        private bool m_Running =true;
        private ToolForFollowerAndNormalPosition m_Cleaner; //清洁工
        private float m_Distance; //距离
        private UnityAction<StuffTrash> m_OnCompleteAction;
        public void SetCleaner(ToolForFollowerAndNormalPosition cleaner, float distance, float disappearTime, UnityAction<StuffTrash> completeAction)
        {
            m_Cleaner = cleaner;
            m_Distance = distance;
            m_DisappearTime = disappearTime;
            m_OnCompleteAction = completeAction;
            // Re-arms checking so the same trash can be reused with a new cleaner.
            m_Running = true;
        }
        //检查距离
        private void CheckDistance()
        {
            if (m_Cleaner == null) return;
            // The range is inclusive, so a distance exactly equal to m_Distance triggers pickup.
            if (Vector3.Distance(transform.position, m_Cleaner.OperatingPoint) <= m_Distance)
            {
                // Captured locally so the tween's completion lambda can deactivate this object.
                GameObject self = gameObject;
                transform.DOMove(m_Cleaner.OperatingPoint, m_DisappearTime, false).SetEase(Ease.OutQuad).OnComplete(() => { self.SetActive(false); });
                transform.DOLookAt(m_Cleaner.OperatingPoint,m_DisappearTime).SetEase(Ease.OutQuad);
                transform.DOScale(0.1f, m_DisappearTime).SetEase(Ease.Linear);
                if (m_OnCompleteAction != null)
                    m_OnCompleteAction(this);
                m_Status = EventWashingActionStatus.Ending;
                // Stops further checks so the tweens and the callback are not restarted on later
                // frames.
                StopAction();
            }
        }
        public override void StartAction(UnityAction<LongPressStuffBase> overAction)
        {
            m_Running = true;
        }
        public override void StopAction()
        {
            m_Running = false;
        }

        public override void InitStuff()
        {
            base.InitStuff();
            m_Type = EventWashingStuffType.Trash;
        }

        protected override void Update()
        {
            // Base update runs first, then the distance check.
            base.Update();
            if (m_Running)
                CheckDistance();
        }
    }
}
