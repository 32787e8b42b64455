// Stand-in for Water Caustics Effect (MH's URP water-caustics renderer): rendering is plain here, so the effect keeps its settings and draws nothing.
using UnityEngine;

namespace MH.WaterCausticsModules
{
    public class WaterCausticsEffect : MonoBehaviour
    {
        /// <summary>World height of the water surface the caustics are cast from.</summary>
        public float surfaceY;
    }
}
