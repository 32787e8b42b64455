/*
 * Binds three Text labels, found as direct children named name, value and nextLevel, to fields of
 * the same names when the item is constructed.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Play;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class FrogeArrItemComponent : ComponentBase
    {
        [HideInInspector]    public Text name;
        [HideInInspector]    public Text value;
        [HideInInspector]    public Text nextLevel;
        public FrogeArrItemComponent(Transform transform) : base(transform)
        {
            
            name = mTransform.Find("name").GetComponent<Text>();
            value = mTransform.Find("value").GetComponent<Text>();
            nextLevel = mTransform.Find("nextLevel").GetComponent<Text>();

        }
    }
}
