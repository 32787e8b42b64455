namespace game
{
    using UnityEngine;

    /// <summary>
    /// Ship base component with no behaviour of its own.
    /// </summary>
    public class WashingShipBase : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
