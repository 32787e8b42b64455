/*
 * Cleaning-area item that only switches its required Collider on when started and off when
 * stopped. The overrides skip the base start and stop, so the callback passed in is ignored.
 */
using UnityEngine;
using UnityEngine.Events;

namespace game
{
    //统一订旧船的东西和木箱的清洁区域
    [RequireComponent(typeof(Collider))]
    public class StuffCleaningArea: LongPressStuffBase
    {
        public override void StartAction(UnityAction<LongPressStuffBase> overAction)
        {
            transform.GetComponent<Collider>().enabled = true;
        }
        public override void StopAction()
        {
            transform.GetComponent<Collider>().enabled = false;
        }
        public override void InitStuff()
        {
            // Uses base initialisation, then sets its own type.
            base.InitStuff();
            m_Type = EventWashingStuffType.CleaningArea;
        }
    }
}
