/*
 * Finds the child objects named line, num and Max under the given transform and keeps their Image
 * and Text components. A missing child makes Find return null, and GetComponent then throws.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class QenchedBodyRuleItemComponent : ComponentBase
    {
        [HideInInspector] public Image line;
        [HideInInspector] public Text num;
        [HideInInspector] public Text max;

        public QenchedBodyRuleItemComponent(Transform transform) : base(transform)
        {
            line = mTransform.Find("line").GetComponent<Image>();
            num = mTransform.Find("num").GetComponent<Text>();
            max = mTransform.Find("Max").GetComponent<Text>();
        }
    }
}
