/*
 * Relays thirteen animation event receivers to a single callback stored by CallBack, so a clip can
 * report which step it reached.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Passes animation events on as zero-based indexes: event 1 passes 0, up to event 13 passing 12.
    /// </summary>
    public class PetDrawShowAnimator : MonoBehaviour
    {
        /// <summary>
        /// Only one listener is held: each CallBack call replaces the previous one, and passing
        /// null silences every event.
        /// </summary>
        private System.Action<int> back;

        public void CallBack(System.Action<int> call)
        {
            back = call;
        }

        /// <summary>
        /// Events fired before CallBack is called are lost, since back is still null.
        /// </summary>
        public void AnimatorEvent1()
        {
            back?.Invoke(0);
        }

        public void AnimatorEvent2()
        {
            back?.Invoke(1);
        }
        public void AnimatorEvent3()
        {
            back?.Invoke(2);
        }
        public void AnimatorEvent4()
        {
            back?.Invoke(3);
        }
        public void AnimatorEvent5()
        {
            back?.Invoke(4);
        }
        public void AnimatorEvent6()
        {
            back?.Invoke(5);
        }
        public void AnimatorEvent7()
        {
            back?.Invoke(6);
        }
        public void AnimatorEvent8()
        {
            back?.Invoke(7);
        }
        public void AnimatorEvent9()
        {
            back?.Invoke(8);
        }
        public void AnimatorEvent10()
        {
            back?.Invoke(9);
        }
        public void AnimatorEvent11()
        {
            back?.Invoke(10);
        }
        public void AnimatorEvent12()
        {
            back?.Invoke(11);
        }
        public void AnimatorEvent13()
        {
            back?.Invoke(12);
        }
    }
}
