/*
 * Holds a UI Text reference for other code to fill in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TalkComponent : MonoBehaviour
    {
        public Text text;
    }
}
