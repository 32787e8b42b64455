/*
 * Binds three Text fields of one record row, found by the child names Vic, level and time under
 * the transform given to the constructor; a missing child throws during construction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaRecordItemComponent : ComponentBase
    {
        [HideInInspector]
        public Text vic;

        [HideInInspector]
        public Text level;

        [HideInInspector]
        public Text time;

        public HighArenaRecordItemComponent(Transform transform)
          : base(transform)
        {
            vic = mTransform.Find("Vic").GetComponent<Text>();
            level = mTransform.Find("level").GetComponent<Text>();
            time = mTransform.Find("time").GetComponent<Text>();
        }
    }
}
