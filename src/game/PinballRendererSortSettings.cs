/*
 * Applies OrderInLayer to this object's Renderer sorting order once, at Start.
 */
using UnityEngine;

namespace game
{
    public class PinballRendererSortSettings : MonoBehaviour
    {
        public int OrderInLayer = 3;
        
        void Start()
        {
            GetComponent<Renderer>().sortingOrder = OrderInLayer; 
        }
        
    }
}
