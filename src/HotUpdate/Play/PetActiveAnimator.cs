/*
 * Relays animation events to one callback stored by SetCall. Events 1 to 4 pass their own number,
 * while events 5 to 8 exist as receivers but do nothing.
 */
using UnityEngine;

namespace HotUpdate.Play
{
   public class PetActiveAnimator : MonoBehaviour
    {
        /// <summary>
        /// Null until SetCall is called, and events fired before then are dropped. A later SetCall
        /// replaces the callback.
        /// </summary>
        System.Action<int> call;

        public void SetCall(System.Action<int> back)
        {
            call = back;
        }

        public void AnimatorEvent1()
        {
            call?.Invoke(1);
        }

        public void AnimatorEvent2()
        {
            call?.Invoke(2);
        }

        public void AnimatorEvent3()
        {
            call?.Invoke(3);
        }

        public void AnimatorEvent4()
        {
            call?.Invoke(4);
        }

        public void AnimatorEvent5()
        {
        }
        public void AnimatorEvent6()
        {
        }
        public void AnimatorEvent7()
        {
        }
        public void AnimatorEvent8()
        {
        }
    }
}
